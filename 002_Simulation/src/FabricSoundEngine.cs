/*
 * Drives per-vehicle layered sounds from the state of each vehicle's equipment. Each vehicle's
 * timer counts down, and every 0.25 s Tick gathers which of six levels have active equipment. It
 * then walks the levels from highest to lowest, setting a bump-tone parameter and starting or
 * stopping three named events per level. Each switch is stamped with its time, and
 * UpdateVolumeFades turns those stamps into a 0–1 ramp parameter. A dispatcher on each vehicle's
 * intSender calls StopAllSounds, which silences the vehicle's levels.
 */
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

internal sealed class FabricSoundEngine : SingleNodeEngine<VehicleNode2>, IEngine, IQueryableNodeEngine, ITickable, ITickableBase
{
	private IEngineNodeDB nodesDb;

	public IEngineNodeDB nodesDB
	{
		set
		{
			nodesDb = value;
		}
	}

	private IEngineNodeDB GetNodesDB()
	{
		return nodesDb;
	}

	protected override void Add(VehicleNode2 node)
	{
		node.intSender.GetDispatcher().subscribers += StopAllSounds;
	}

	protected override void Remove(VehicleNode2 node)
	{
		node.intSender.GetDispatcher().subscribers -= StopAllSounds;
	}

	public void Tick(float deltaTime)
	{
		FasterReadOnlyListCast<INode, VehicleNode2> vehicles = GetNodesDB().QueryNodes<VehicleNode2>();
		FasterReadOnlyListCast<INode, EquipmentNode> equipment = GetNodesDB().QueryNodes<EquipmentNode>();
		for (int v = 0; v < vehicles.Count; v++)
		{
			VehicleNode2 vehicle = vehicles[v];
			if (vehicle.timer.GetTime() < 0f)
			{
				vehicle.timer.SetTime(0.25f);
				// There is one slot per level. Equipment at level L marks slot L-1, so equipment
				// levels must lie between 1 and 6.
				bool[] activeLevels = new bool[6];
				for (int i = 0; i < equipment.Count; i++)
				{
					EquipmentNode item = equipment[i];
					// Only equipment on this vehicle (matching machine id) counts, and only while
					// its input is active or a collision force is applied. Items whose sound value
					// is true are skipped.
					if (!item.sound.value && (item.animator.IsInputActive() || item.collision.forceApplied) && item.mesh.GetMachineId() == vehicle.ID)
					{
						int level = item.renderer.level;
						activeLevels[level - 1] = true;
					}
				}
				bool higherLevelActive = false;
				SoundEventSet wheels = vehicle.wheels;
				SoundPlaybackState damage = vehicle.damage;
				GameObject audioGO = vehicle.soundSource.audioGO;
				// Indices run from the top level down across the name arrays and the six-slot
				// activeLevels. The B and C arrays and the playback-state arrays must therefore be
				// at least as long as A, and A can be at most six long.
				for (int index = vehicle.wheels.GetNamesA().Length - 1; index >= 0; index--)
				{
					// Levels below the highest active level get RTPC_Bump_Tones 1, and that level
					// and those above get 0. Example: with only level 4 active, indices 5 to 3 are
					// set to 0, higherLevelActive turns true at index 3, and indices 2 to 0 are
					// set to 1. The parameter is posted only when the stored flag changes.
					if (!higherLevelActive)
					{
						if (damage.GetIsJetLevelPlaying()[index])
						{
							Fabric.EventManager.Instance.SetParameter(wheels.GetNamesA()[index], "RTPC_Bump_Tones", 0f, audioGO);
							Fabric.EventManager.Instance.SetParameter(wheels.GetNamesB()[index], "RTPC_Bump_Tones", 0f, audioGO);
							Fabric.EventManager.Instance.SetParameter(wheels.GetNamesC()[index], "RTPC_Bump_Tones", 0f, audioGO);
							damage.GetIsJetLevelPlaying()[index] = false;
						}
					}
					else if (!damage.GetIsJetLevelPlaying()[index])
					{
						Fabric.EventManager.Instance.SetParameter(wheels.GetNamesA()[index], "RTPC_Bump_Tones", 1f, audioGO);
						Fabric.EventManager.Instance.SetParameter(wheels.GetNamesB()[index], "RTPC_Bump_Tones", 1f, audioGO);
						Fabric.EventManager.Instance.SetParameter(wheels.GetNamesC()[index], "RTPC_Bump_Tones", 1f, audioGO);
						damage.GetIsJetLevelPlaying()[index] = true;
					}
					// Events are posted only when a level's active state changes. Turning on plays
					// A and B and stops C; turning off stops A and B and plays C. Both cases stamp
					// Time.time for the fade ramp.
					if (activeLevels[index])
					{
						if (!damage.GetLastJetState()[index])
						{
							damage.GetPlayStopTimePerLevel()[index] = Time.time;
							damage.GetLastJetState()[index] = true;
							Fabric.EventManager.Instance.PostEvent(wheels.GetNamesA()[index], Fabric.EventAction.PlaySound, null, audioGO);
							Fabric.EventManager.Instance.PostEvent(wheels.GetNamesB()[index], Fabric.EventAction.PlaySound, null, audioGO);
							Fabric.EventManager.Instance.PostEvent(wheels.GetNamesC()[index], Fabric.EventAction.StopSound, null, audioGO);
						}
						higherLevelActive = true;
					}
					else if (damage.GetLastJetState()[index])
					{
						damage.GetPlayStopTimePerLevel()[index] = Time.time;
						damage.GetLastJetState()[index] = false;
						Fabric.EventManager.Instance.PostEvent(wheels.GetNamesA()[index], Fabric.EventAction.StopSound, null, audioGO);
						Fabric.EventManager.Instance.PostEvent(wheels.GetNamesB()[index], Fabric.EventAction.StopSound, null, audioGO);
						Fabric.EventManager.Instance.PostEvent(wheels.GetNamesC()[index], Fabric.EventAction.PlaySound, null, audioGO);
					}
				}
				// Fades are recomputed only on these 0.25 s ticks, not every frame.
				UpdateVolumeFades(vehicle);
			}
			else
			{
				CountdownTimer timer = vehicle.timer;
				// The countdown uses Time.deltaTime, not the deltaTime argument.
				timer.SetTime(timer.GetTime() - Time.deltaTime);
			}
		}
	}

	public void UpdateVolumeFades(VehicleNode2 vehicle)
	{
		for (int i = 0; i < vehicle.wheels.GetNamesA().Length; i++)
		{
			SoundPlaybackState damage = vehicle.damage;
			SoundFadeSettings fadeSettings = vehicle.fade;
			float value = 0f;
			if (damage.GetLastJetState()[i])
			{
				// While on, the ramp rises from the switch time. Example: started 0.5 s ago with a
				// 2 s ramp-up gives 0.25. While off it falls instead: stopped 0.5 s ago with a 2 s
				// fade gives (2 - 0.5) / 2 = 0.75.
				value = (Time.time - damage.GetPlayStopTimePerLevel()[i]) / fadeSettings.GetTotalRampUpTime();
			}
			else
			{
				value = (fadeSettings.GetTotalFadeTime() - (Time.time - damage.GetPlayStopTimePerLevel()[i])) / fadeSettings.GetTotalFadeTime();
			}
			value = Mathf.Clamp01(value);
			// RTPC_Rotate is sent to the B event only when the clamped value differs from the last
			// one sent, which is stored in GetLastRamp.
			if (value != damage.GetLastRamp()[i])
			{
				Fabric.EventManager.Instance.SetParameter(vehicle.wheels.GetNamesB()[i], "RTPC_Rotate", value, vehicle.soundSource.audioGO);
				damage.GetLastRamp()[i] = value;
			}
		}
	}

	private void StopAllSounds(IntEventSender sender, int vehicleId)
	{
		if (GetNodesDB().QueryNode<VehicleNode2>(vehicleId, out var node))
		{
			// Returns early when the audio event manager has no instance, so no events are posted.
			if (Fabric.EventManager.Instance == null)
			{
				return;
			}
			// A and B are stopped only for levels marked on, and those are marked off. C is
			// stopped for all six levels regardless of state.
			for (int i = 0; i < 6; i++)
			{
				SoundEventSet wheels = node.wheels;
				SoundPlaybackState damage = node.damage;
				GameObject audioGO = node.soundSource.audioGO;
				if (damage.GetLastJetState()[i])
				{
					damage.GetLastJetState()[i] = false;
					Fabric.EventManager.Instance.PostEvent(wheels.GetNamesA()[i], Fabric.EventAction.StopSound, null, audioGO);
					Fabric.EventManager.Instance.PostEvent(wheels.GetNamesB()[i], Fabric.EventAction.StopSound, null, audioGO);
				}
				Fabric.EventManager.Instance.PostEvent(wheels.GetNamesC()[i], Fabric.EventAction.StopSound, null, audioGO);
			}
		}
	}
}
