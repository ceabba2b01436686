using Svelto.IoC;
using UnityEngine;

internal sealed class BrawlButton : MonoBehaviour, IInjectionListener
{
	public GameObject lockedGameObject;

	public GameObject unlockedGameObject;

	public UIWidget detailsButton;

	public GameObject[] bonusAdviceLabels = new GameObject[0];

	public GameObject bonusCrateImage;

	public GameObject bonusCrateQuantity;

	public GameObject bonusSeasonXP;

	public Texture2D fallbackBrawlImage;

	[Inject]
	internal BrawlButtonPresenter Presenter { private get; set; }

	public void OnDependenciesInjected()
	{
		Presenter.Bind(this);
	}

	private void OnClick()
	{
		Presenter.StartBrawl();
	}

	public void OnDetailsClicked()
	{
		Presenter.OpenBrawlDetails();
	}
}
