namespace PlayMaker.Tutorial
{
	public class SpawnEnemyIntoTestModeNodeParameters : CommandParametersBase
	{
		public SpawnEnemyIntoTestModeNodeParameters()
		{
		}

		public T GetInputParameters<T>()
		{
			throw new System.Exception(ObfuscatedStrings.GetString(1517052546));
		}
	}
}
