using UnityEngine;

internal sealed class AvatarMapProvider
{
	private PresetAvatarMap _avatarMap;

	public PresetAvatarMap icp()
	{
		if (_avatarMap == null)
		{
			_avatarMap = Resources.Load("PresetAvatarMap") as PresetAvatarMap;
		}
		return _avatarMap;
	}
}
