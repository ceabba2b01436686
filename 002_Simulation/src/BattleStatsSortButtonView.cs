using Svelto.IoC;
using UnityEngine;

internal sealed class BattleStatsSortButtonView : MonoBehaviour, IInjectionListener
{
	public GameObject sortArrow;

	[Inject]
	internal BattleStatsPresenter presenter { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		presenter.RegisterSortButton(this);
	}

	public void ResetSorting()
	{
		if (sortArrow != null)
		{
			sortArrow.SetActive(false);
		}
	}
}
