using Svelto.IoC;
using UnityEngine;

internal sealed class RobotShopMainView : MonoBehaviour, IInjectionListener
{
	public GameObject showroomView;

	public GameObject modelView;

	[Inject]
	internal RobotShopController controller { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		controller.SetShopView(this);
	}

	public bool IsActive
	{
		get
		{
			return base.gameObject.activeSelf;
		}
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		SwitchToShowroomView();
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void SwitchToModelView()
	{
		showroomView.SetActive(false);
		modelView.SetActive(true);
	}

	public void SwitchToShowroomView()
	{
		modelView.SetActive(false);
		showroomView.SetActive(true);
	}
}
