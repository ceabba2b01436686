/*
 * Counts down EMP stun timers each tick for the movement nodes whose locator object is active. For
 * each such node it lowers countdownTimer and pushes progress, computed as 1 minus remaining over
 * total, to two audio parameters. When the timer reaches zero it dispatches activateEmpStun with
 * the node id and deactivates the locator.
 */
using Fabric;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class EmpStunEngine2 : SingleNodeEngine<MovementNode>, IEngine, IQueryableNodeEngine, ITickable, ITickableBase
{
	[Inject]
	internal EmpTargetingLocatorPool Clock
	{
		private get;
		set;
	}

	private IEngineNodeDB GetNodesDB()
	{
		return this.nodesDatabase;
	}

	public IEngineNodeDB nodesDB
	{
		set
		{
			this.nodesDatabase = value;
		}
	}

	protected override void Add(MovementNode node)
	{
		this.nodes.Add(node);
	}

	protected override void Remove(MovementNode node)
	{
		this.nodes.Remove(node);
	}

	public void Tick(float deltaTime)
	{
		FasterListEnumerator<MovementNode> fasterListEnumerator = this.nodes.GetEnumerator();
		while (fasterListEnumerator.MoveNext())
		{
			MovementNode current = fasterListEnumerator.Current;
			if (current.uzz.empLocatorObject.gameObject.activeSelf)
			{
				// Uses Time.deltaTime, not the deltaTime argument. For example, a countdown of 2
				// with 0.5 remaining gives progress 0.75.
				current.uzy.countdownTimer -= Time.deltaTime;
				float countdownTimer = current.uzy.countdownTimer;
				float countdown = current.uzy.countdown;
				EventManager.Instance.SetParameter(ObfuscatedStrings.GetString(1517135184), ObfuscatedStrings.GetString(1517135164), 1f - countdownTimer / countdown, null);
				EventManager.Instance.SetParameter(ObfuscatedStrings.GetString(1517135155), ObfuscatedStrings.GetString(1517135164), 1f - countdownTimer / countdown, null);
				if (countdownTimer <= 0f)
				{
					int num = current.ID;
					current.uzx.activateEmpStun.Dispatch(ref num);
					GameObject empLocatorObject = current.uzz.empLocatorObject;
					// Once the locator is inactive, the activeSelf check skips this node, so the
					// stun dispatches once per activation.
					empLocatorObject.SetActive(false);
				}
			}
		}
	}

	private IEngineNodeDB nodesDatabase;

	private FasterList<MovementNode> nodes = new FasterList<MovementNode>();
}
