using System.Collections.Generic;
using System.IO;

internal sealed class TeamDeathMatchStateData : SerializableBase
{
	private Dictionary<int, int> _teamStats = new Dictionary<int, int>();
	private bool _isOwnTeam;

	public TeamDeathMatchStateData(Dictionary<int, int> teamStats, bool isOwnTeam)
	{
		_teamStats = teamStats;
		_isOwnTeam = isOwnTeam;
	}

	public TeamDeathMatchStateData(byte[] data) : base(data)
	{
	}

	public IDictionary<int, int> GetTeamStats()
	{
		return _teamStats;
	}

	public bool GetIsOwnTeam()
	{
		return _isOwnTeam;
	}

	public override byte[] Serialize()
	{
		using (var stream = new MemoryStream())
		{
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write(_teamStats.Count);
				foreach (KeyValuePair<int, int> pair in _teamStats)
				{
					writer.Write(pair.Key);
					writer.Write(pair.Value);
				}
				writer.Write(_isOwnTeam);
				return stream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (var stream = new MemoryStream(data))
		{
			using (var reader = new BinaryReader(stream))
			{
				int count = reader.ReadInt32();
				_teamStats = new Dictionary<int, int>(count);
				for (int i = 0; i < count; i++)
				{
					int team = reader.ReadInt32();
					_teamStats[team] = reader.ReadInt32();
				}
				_isOwnTeam = reader.ReadBoolean();
			}
		}
	}
}
