using Simulation;
using Svelto.ES.Legacy;
using UnityEngine;

internal sealed class PingSelectorView : MonoBehaviour, IComponent
{
	public GameObject pingSelector;

	public UISlider progressBar;

	public UIButton[] pingButtons = new UIButton[0];

	public float hoverScale = 1.2f;

	private PingType _selectedPingType = PingType.UNKNOWN;

	public void SetProgressBarValue(float value)
	{
		if (progressBar != null)
		{
			progressBar.value = value;
		}
	}

	public void SetPingSelectorActive(bool active)
	{
		pingSelector.SetActive(active);
	}

	public void SetPingSelectorPosition(Vector3 position)
	{
		pingSelector.transform.localPosition = position;
	}

	public void SetPingSelectorScale(float scale)
	{
		pingSelector.transform.localScale = Vector3.one * scale;
	}

	public void SetButtonsEnabledOfType(PingType pingType, bool enabled)
	{
		UIButton button = GetButton(pingType);
		if (button != null)
		{
			button.isEnabled = enabled;
		}
	}

	public bool GetButtonsEnabledOfType(PingType pingType)
	{
		UIButton button = GetButton(pingType);
		return button != null && button.isEnabled;
	}

	public UIButtonColor.State GetStateButtonsOfType(PingType pingType)
	{
		UIButton button = GetButton(pingType);
		return (!(button != null)) ? UIButtonColor.State.Normal : button.state;
	}

	public void SetStateButtonsOfType(PingType pingType, UIButtonColor.State state)
	{
		UIButton button = GetButton(pingType);
		if (button != null)
		{
			button.SetState(state, false);
		}
	}

	public void SetHoverButtonScalerOfType(PingType pingType, bool hover)
	{
		UIButton button = GetButton(pingType);
		if (button != null)
		{
			button.transform.localScale = Vector3.one * ((!hover) ? 1f : hoverScale);
		}
	}

	public void SetSelectedPingType(PingType pingType)
	{
		_selectedPingType = pingType;
	}

	public PingType GetSelectedPingType()
	{
		return _selectedPingType;
	}

	private UIButton GetButton(PingType pingType)
	{
		int index = (int)pingType;
		return (index < pingButtons.Length) ? pingButtons[index] : null;
	}
}
