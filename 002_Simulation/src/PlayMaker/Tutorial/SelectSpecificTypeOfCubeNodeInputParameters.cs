using System;

namespace PlayMaker.Tutorial
{
	public class SelectSpecificTypeOfCubeNodeInputParameters : CommandParametersBase
	{
		private string _cubeAs16String;

		public SelectSpecificTypeOfCubeNodeInputParameters(string cubeAs16String)
		{
			_cubeAs16String = cubeAs16String;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(string))
			{
				T result = (T)(object)_cubeAs16String;
				return result;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
