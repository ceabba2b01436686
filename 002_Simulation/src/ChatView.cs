using System;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class ChatView : MonoBehaviour, IChainRoot
{
	[Serializable]
	internal sealed class Style
	{
		public int horizontalLowResThreshold;

		public Vector3 localPosition;

		public Vector3 localScale = Vector3.one;
	}

	public Style garageModeStyle = new Style();

	public Style buildModeStyle = new Style();

	public Style buildModeLowResStyle = new Style();

	public Style battleQueueStyle = new Style();

	public Style endBattleStyle = new Style();

	public GameObject maximizedRoot;

	public GameObject minimizedRoot;

	public GameObject[] enabledElementsOnFocus = new GameObject[0];

	[Inject]
	internal SocialChatBase Presenter { private get; set; }

	public void Listen(object message)
	{
		Presenter.HandleMessage(message);
	}

	public void DeepBroadcast(ContentKey.ContentKind kind, object payload)
	{
		new SignalChain(transform).DeepBroadcast(new ContentKey(kind, payload));
	}

	public void BubbleTargetedDispatch(ContentKey.ContentKind kind, object payload)
	{
		if (transform.parent != null)
		{
			new BubbleSignal<IChainRoot>(transform.parent).TargetedDispatch(new ContentKey(kind, payload));
		}
	}

	public void ApplyGarageModeStyle()
	{
		ApplyStyle(garageModeStyle);
	}

	public void ApplyBuildModeHighResStyle()
	{
		ApplyStyle(buildModeStyle);
	}

	public void ApplyBuildModeLowResStyle()
	{
		ApplyStyle(buildModeLowResStyle);
	}

	public void ApplyBattleQueueStyle()
	{
		ApplyStyle(battleQueueStyle);
	}

	public void ApplyEndBattleStyle()
	{
		ApplyStyle(endBattleStyle);
	}

	public void Maximize()
	{
		SetMaximized(true);
	}

	public void Minimize()
	{
		SetMaximized(false);
	}

	private void SetMaximized(bool maximized)
	{
		if (maximizedRoot != null)
		{
			maximizedRoot.SetActive(maximized);
		}
		if (minimizedRoot != null)
		{
			minimizedRoot.SetActive(!maximized);
		}
	}

	private void ApplyStyle(Style style)
	{
		transform.localPosition = style.localPosition;
		transform.localScale = style.localScale;
	}
}
