using System.Collections.Generic;

namespace Simulation
{
	internal sealed class PlayerNameRegistry
	{
		readonly HashSet<string> _names = new HashSet<string>();

		public void AddName(string name)
		{
			_names.Add(name);
		}

		public bool ContainsName(string name)
		{
			return name != null && _names.Contains(name);
		}
	}
}
