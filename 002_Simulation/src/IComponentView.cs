using UnityEngine;

public interface IComponentView : IAnchorableUIElement
{
	GameObject gameObject { get; }

	void Setup();

	void Show();

	void Hide();
}
