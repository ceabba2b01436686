using Svelto.Command;

internal sealed class TutorialRobotCommand : ICommand
{
    private bool hidden;

    public ICommand WithHidden(bool hidden_)
    {
        hidden = hidden_;

        return this;
    }

    public void Execute()
    {
        CubeLayoutRoot.GetInstance().GetRoot().gameObject.SetActive(!hidden);
    }
}
