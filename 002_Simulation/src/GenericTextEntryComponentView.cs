using Robocraft.GUI;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class GenericTextEntryComponentView : Robocraft.GUI.GenericComponentViewBase, IComponentView
{
	public UIInput textInput;

	public void Setup()
	{
		if (textInput == null)
		{
			textInput = GetComponentInChildren<UIInput>(true);
		}
		EventDelegate.Add(textInput.onChange, OnChange);
	}

	public void SetTextEntryStartValue(string startValue)
	{
		textInput.value = startValue;
	}

	public void ChangeTextEntryFocus(bool focused)
	{
		textInput.isSelected = focused;
	}

	private void OnChange()
	{
		((TextEntryComponent)Component).NotifyTextChanged(textInput.value);
	}

	private void OnSubmit()
	{
		((TextEntryComponent)Component).SubmitEntry(textInput.value);
	}

	public void BubbleMessageUp(GenericComponentMessage message)
	{
		new BubbleSignal<IChainRoot>(base.transform).Dispatch(message);
	}
}
