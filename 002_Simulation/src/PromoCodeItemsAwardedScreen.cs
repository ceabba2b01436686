using UnityEngine;
using System.Collections;
using Svelto.SignalChain;
using Svelto.Tasks;

/// <summary>
/// Shows the items awarded for a promo code. It hands itself to the injected
/// PromoCodeItemsAwardedPresenter once dependencies are injected, and exposes Show, Hide,
/// ShowCollectButton and animation methods that take callbacks. StopAndPlayAnimation starts each
/// clip and calls the callback after the clip length plus an optional stay time, once the Animation
/// has stopped playing. A Collect button message plays the disappear clip and then calls the
/// presenter's OnCollectPressed.
/// </summary>
internal sealed class PromoCodeItemsAwardedScreen : MonoBehaviour, IInjectionListener, IChainListener
{
	bool _isActive = false;

	public GameObject showCollectButton;
	public UILabel cubeCountLabel;
	public UILabel cubeNameLabel;
	public UISprite cubeSprite;
	public CubeInfoPopupHint cubeInfoPopup;
	public GameObject[] cubeRarityBackgrounds;
	public GameObject cubeContainer;

	public Animation animation;
	public AnimationClip screenAppearAnim;
	public AnimationClip screenDisappearAnim;
	public AnimationClip cubeAppearAnim;
	public AnimationClip cubeDisAppearAnim;
	
	public float cubeStayTime = 3f;

	void IInjectionListener.OnDependenciesInjected()
	{
		promoCodeItemsAwardedController.SetScreen(this);
	}

	[Svelto.IoC.Inject]
	internal PromoCodeItemsAwardedPresenter promoCodeItemsAwardedController
	{
		private get;
		set;
	}
	
	private void Start()
	{
		// The screen starts hidden until Show activates it.
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		// The cube and Collect button stay hidden until PlayCubeAppearAnimation or
		// ShowCollectButton reveals them.
		cubeContainer.SetActive(false);
		showCollectButton.SetActive(false);
		_isActive = true;
	}

	public bool Hide()
	{
		gameObject.SetActive(false);
		_isActive = false;
		
		return true;
	}

	public bool IsActive()
	{
		return _isActive;
	}

	public void ShowCollectButton()
	{
		showCollectButton.SetActive(true);
	}

	public void PlayCubeAppearAnimation(CubeTypeData cubeType, Loot.CubeRarity cubeRarity, string cubeSpriteName, uint cubeNum, System.Action callBack)
	{
		cubeContainer.SetActive(true);
		SetSpriteAndLabelsForCubeType(cubeType, cubeRarity, cubeSpriteName, cubeNum);
		// The stay time delays the callback so the cube remains visible. For example, a 0.5 s clip
		// with the default 3 s stay calls back after 3.5 s.
		StopAndPlayAnimation(cubeAppearAnim,  callBack, cubeStayTime);
	}

	public void PlayCubeDisappearAnimation(System.Action callBack)
	{
		StopAndPlayAnimation(cubeDisAppearAnim, callBack);
	}

	public void PlayScreenAppearAnimation(System.Action callBack)
	{
		StopAndPlayAnimation(screenAppearAnim, callBack);
	}

	void StopAndPlayAnimation(AnimationClip animClip, System.Action action, float stayTime = 0f)
	{
		// Stops whatever is playing so the new clip starts cleanly.
		animation.Stop();
		animation.Play(animClip.name);
		StartCoroutine(WaitForAnimToFinish(animClip.length + stayTime, action));
	}

	void SetSpriteAndLabelsForCubeType(CubeTypeData cubeType, Loot.CubeRarity cubeRarity, string cubeSpriteName, uint cubeNum)
	{
		SetCubeHintPopupInfo(cubeType, cubeRarity);
		cubeSprite.spriteName = cubeSpriteName;
		// For example, a count of 5 shows "x5".
		cubeCountLabel.text = "x" + cubeNum;
		cubeNameLabel.text = StringTableBase<StringTable>.Instance.GetString(cubeType.nameStrKey);
		for (int i = 0; i < cubeRarityBackgrounds.Length; i++)
		{
			cubeRarityBackgrounds[i].SetActive(false);
		}
		// Only the background for the given rarity is shown. The enum's integer value indexes the
		// array, so the array must be in rarity order and cover every rarity.
		cubeRarityBackgrounds[(int) cubeRarity].SetActive(true);
	}

	IEnumerator WaitForAnimToFinish(float animLength, System.Action action)
	{
		yield return new WaitForSecondsEnumerator(animLength);
		// After the timed wait, this checks every frame until the Animation stops, so the callback
		// never runs while a clip is still playing.
		while (animation.isPlaying)
		{
			yield return null;
		}
		action();
	}

	public void Listen(object message)
	{
		// Only ButtonType messages are handled, and of those only Collect; all others are ignored.
		if (message is ButtonType)
		{
			ButtonType buttonType = (ButtonType)message;

			switch (buttonType)
			{
				case ButtonType.Collect:
					StopAndPlayAnimation(screenDisappearAnim, OnScreenDisappearAnimComplete);
					break;
			}
		}
	}

	void SetCubeHintPopupInfo(CubeTypeData cubeType, Loot.CubeRarity cubeRarity)
	{
		cubeInfoPopup.SetUpLabelsForCubeType(cubeType, cubeRarity);
	}

	void OnScreenDisappearAnimComplete()
	{
		// The presenter is told about the collect only after the disappear animation has finished.
		promoCodeItemsAwardedController.OnCollectPressed();
		Utility.Console.Log("OnScreenDisappearAnimComplete");
	}
}
