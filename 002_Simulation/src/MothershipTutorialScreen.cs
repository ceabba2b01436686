internal sealed class MothershipTutorialScreen : TutorialScreenBase
{
}
