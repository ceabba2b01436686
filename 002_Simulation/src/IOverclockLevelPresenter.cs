using Simulation;

internal interface IOverclockLevelPresenter
{
	void BindView(OverclockLevelView view);

	void UnbindView(OverclockLevelView view);
}
