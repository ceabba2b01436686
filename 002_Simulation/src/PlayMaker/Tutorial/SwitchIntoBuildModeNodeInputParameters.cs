namespace PlayMaker.Tutorial
{
	public class SwitchIntoBuildModeNodeInputParameters : CommandParametersBase
	{
		public SwitchIntoBuildModeNodeInputParameters()
		{
		}

		public T GetInputParameters<T>()
		{
			throw new System.Exception(ObfuscatedStrings.GetString(1517052546));
		}
	}
}
