/*
 * When a teleport weapon node is added, looks up that weapon's stats by the group id of its item
 * descriptor. It then copies the camera delay, camera time and teleport time onto the node's mnu
 * component.
 */
using Svelto.ECS;
using System;

internal sealed partial class TeleportCameraEngine : WeaponStatsLoader, IEngine, INodesEngine, INodeEngine<INode>
{
	public Type[] AcceptedNodes()
	{
		return new Type[] { typeof(WeaponTeleportNode) };
	}
	public void Add(INode obj)
	{
		WeaponTeleportNode cwbWaypointvisualkit = obj as WeaponTeleportNode;
		WeaponStatsData weapondata = weaponStats[EntityGroupMapper.GetGroupId(cwbWaypointvisualkit.mnv.itemDescriptor)];
		ApplyCameraSettings(cwbWaypointvisualkit, weapondata);
	}
	/// <summary>
	/// Nothing is undone on removal, because the settings are only copied onto the node.
	/// </summary>
	public void Remove(INode obj)
	{
	}
	private void ApplyCameraSettings(WeaponTeleportNode cwbWaypointvisualkit, WeaponStatsData configuration)
	{
		cwbWaypointvisualkit.mnu.cameraDelay = configuration.cameraDelay;
		cwbWaypointvisualkit.mnu.cameraTime = configuration.cameraTime;
		cwbWaypointvisualkit.mnu.teleportTime = configuration.teleportTime;
	}
}
