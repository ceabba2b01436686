using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
	internal sealed class ClanScreen : MonoBehaviour, IChainRoot, IAnchorUISource, IInjectionListener
	{
		public GameObject ClanMainContainer;

		public GameObject mainPanel;

		public GameObject maximizedRoot;

		public GameObject minimizedRoot;

		public GameObject tabsRoot;

		public GameObject singleTabHeader;

		public GameObject[] tabHighlights = new GameObject[0];

		public UILabel[] tabLabels = new UILabel[0];

		public UIRect anchorSource;

		public int screenSizeSwitchHeight;

		[Inject]
		internal ClanScreenPresenter Presenter { private get; set; }

		public void OnDependenciesInjected()
		{
			Presenter.BindScreen(this);
		}

		public void Listen(object message)
		{
			if (message is SocialMessage && Presenter != null)
			{
				Presenter.HandleSocialMessage((SocialMessage)message);
			}
		}

		public UIRect GetAnchorSource()
		{
			return anchorSource;
		}

		public bool IsActive()
		{
			return mainPanel.activeInHierarchy;
		}

		public void OnTab1Clicked()
		{
			Listen(new SocialMessage(SocialMessageType.SelectTab1, string.Empty, null));
		}

		public void OnTab2Clicked()
		{
			Listen(new SocialMessage(SocialMessageType.SelectTab2, string.Empty, null));
		}

		public void SendClanMessage(SocialMessage message)
		{
			Listen(message);
			new SignalChain(ClanMainContainer != null ? ClanMainContainer.transform : transform).DeepBroadcast(message);
		}

		public void BubbleUpSocialMessage(SocialMessage message)
		{
			if (transform.parent != null)
			{
				new BubbleSignal<IChainRoot>(transform.parent).Dispatch(message);
			}
		}

		public void ShowMainPanel()
		{
			SetActive(mainPanel, true);
		}

		public void HideMainPanel()
		{
			SetActive(mainPanel, false);
		}

		public void Maximize()
		{
			SetActive(maximizedRoot, true);
			SetActive(minimizedRoot, false);
		}

		public void Minimize()
		{
			SetActive(maximizedRoot, false);
			SetActive(minimizedRoot, true);
		}

		public void SetTabsVisibile(bool visible)
		{
			SetActive(tabsRoot, visible);
		}

		public void SetSingleTabHeaderVisible(bool visible)
		{
			SetActive(singleTabHeader, visible);
		}

		public void SetSingleTabActive(int tabIndex)
		{
			for (int i = 0; i < tabHighlights.Length; i++)
			{
				SetActive(tabHighlights[i], i == tabIndex);
			}
		}

		public void SetTabLabel(int tabIndex, string text)
		{
			if (tabIndex < tabLabels.Length && tabLabels[tabIndex] != null)
			{
				tabLabels[tabIndex].text = text;
			}
		}

		private static void SetActive(GameObject target, bool active)
		{
			if (target != null)
			{
				target.SetActive(active);
			}
		}
	}
}
