/*
 * Holds the scene references for the avatar picker and hands all behaviour to an injected session
 * context. Once injection finishes, the view registers itself with that context, and every
 * signal-chain message it hears goes to the same context's OnSignal.
 */
namespace Mothership
{
    using Svelto.IoC;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    internal class AvatarSelectionView : UnityEngine.MonoBehaviour, IDependenciesInjectedListener, Svelto.SignalChain.IChainListener
    {
        public UnityEngine.GameObject[] PresetAvatarGameObjects;
        public UnityEngine.GameObject CustomAvatarGameObjectHasUploaded;
        public UnityEngine.GameObject CustomAvatarGameObjectNotUploadedHasPremium;
        public UnityEngine.GameObject CustomAvatarGameObjectNotUploadedNoPremium;
        public UnityEngine.GameObject UploadButtonGameObject;
        public UnityEngine.GameObject BuyPremiumButtonGameObject;
        public UITexture[] CustomAvatarPreviewTextures;
        public UnityEngine.Texture2D CustomAvatarButtonDefaultTexture;
        public UnityEngine.Texture2D CustomAvatarPreviewDefaultTexture;
        private ISessionContext _presenter;
        [Inject] internal ISessionContext Presenter { private get { return _presenter; } set { _presenter = value; } }
        /// <summary>
        /// Presenter must already be set when this callback runs, so registration depends on
        /// injection finishing before it.
        /// </summary>
        void IInjectionListener.OnDependenciesInjected() { Presenter.RegisterView(this); }
        void Svelto.SignalChain.IChainListener.Listen(object message) { Presenter.OnSignal(message); }
    }
}
