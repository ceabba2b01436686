using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	internal sealed class SpectatorHintView : MonoBehaviour, IInjectionListener
	{
		public UITexture hintIcon;

		public UILabel hintLabel;

		[Inject]
		internal SpectatorHintController controller { private get; set; }

		void IInjectionListener.OnDependenciesInjected()
		{
			controller.SetHintView(this);
		}

		internal void SetCurrentHint(HintEntry hint)
		{
			hintIcon.mainTexture = hint.Icon;
			hintLabel.text = hint.Text;
		}
	}
}
