/*
 * Keeps a reference to its bound view. Binding puts the view into not-active mode, and unbinding
 * drops the reference whichever view is passed.
 */
using Simulation;

internal sealed class OverclockLevelPresenter : IOverclockLevelPresenter
{
    protected OverclockLevelView overclockView;

    public void BindView(OverclockLevelView view)
    {
        overclockView = view;
        view.SwitchToNotActiveMode();
    }

    public void UnbindView(OverclockLevelView view)
    {
        overclockView = null;
    }
}
