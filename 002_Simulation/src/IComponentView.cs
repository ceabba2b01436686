using UnityEngine;

public interface IComponentView
{
	GameObject gameObject { get; }

	void Setup();

	void Show();

	void Hide();

	void ReparentOnly(Transform newParent);
}
