/// <summary>
/// A Unity context bound to TutorialSettingsData, adding nothing to the base constructor.
/// </summary>
internal sealed class EditorContextTutorial : UnityContext<TutorialSettingsData>
{
	public EditorContextTutorial() : base() { }
}
