/*
 * Clan section view for creating a clan; it always reports the CreateClan section and exposes its
 * serialized error label object read-only.
 */
using UnityEngine;

namespace Mothership
{
    public class CreateClanView : ClanSectionViewBase, Svelto.SignalChain.IChainRoot
    {
        internal override ClanSectionType SectionType
        {
            get
            {
                return ClanSectionType.CreateClan;
            }
        }

        public GameObject errorLabelTemplate { get { return errorLabel; } }

        [SerializeField]
        private GameObject errorLabel;
    }
}
