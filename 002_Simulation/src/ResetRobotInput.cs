internal sealed class ResetRobotInput
{
    public readonly int abzm;

    public ResetRobotInput(int tutorialStage)
    {
        abzm = tutorialStage;
    }
}
