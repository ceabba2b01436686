/*
 * Plays a tutorial spawn effect. When a step starts or is skipped, the step's icon renderers are
 * hidden, and a pooled effect is placed at the icon rigidbody's center of mass and scaled by the
 * icon's bounds. The renderers come back when the effect reports completion. Setup must run before
 * any step event, because the handler uses the prefab and sound event it stores. Listeners are
 * added once injection finishes and removed when the framework is destroyed.
 */
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class SpawnEffectHandler : IWaitForFrameworkDestruction, IInjectionListener
{
	private GameObject prefab;

	private string soundEvent;

	private TutorialEventHub messageBus;

	private GameObjectPool objectPool;

	public SpawnEffectHandler()
	{
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		this.MessageBus.AddStepStartedListener(this.OnStepEvent);
		this.MessageBus.AddStepSkippedListener(this.OnStepEvent);
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		this.MessageBus.RemoveStepStartedListener(this.OnStepEvent);
		this.MessageBus.RemoveStepSkippedListener(this.OnStepEvent);
	}

	[Inject]
	internal TutorialEventHub MessageBus
	{
		private get
		{
			return this.messageBus;
		}
		set
		{
			this.messageBus = value;
		}
	}

	[Inject]
	internal GameObjectPool ObjectPool
	{
		private get
		{
			return this.objectPool;
		}
		set
		{
			this.objectPool = value;
		}
	}

	/// <summary>
	/// A fresh context per event keeps the request for the completion callback, so overlapping
	/// events each re-enable their own renderers.
	/// </summary>
	private void OnStepEvent(SlotData a)
	{
		SpawnEffectHandler.SpawnContext context = new SpawnEffectHandler.SpawnContext();
		context.Request = a;
		context.Owner = this;
		Rigidbody rigidbody = context.Request.icon.Pieces[0].Rigidbody;
		TargetPlacement bounds = context.Request.icon.Cooldown;
		this.SetRenderersEnabled(false, context.Request.icon.Renderers);
		GameObject gameObject = this.ObjectPool.Use(this.prefab.name, context.CreateInstance);
		gameObject.SetActive(true);
		gameObject.transform.position = rigidbody.worldCenterOfMass;
		SpawnEffectController component = gameObject.GetComponent<SpawnEffectController>();
		// The diagonal length of the bounds; for size (2, 2, 1) that is 3.
		float magnitude = bounds.BoundsSize.magnitude;
		component.StartSpawnEffect(magnitude, context.EnableRenderers);
		Fabric.EventManager.Instance.PostEvent(this.soundEvent, Fabric.EventAction.PlaySound, null, gameObject);
	}

	/// <summary>
	/// Largest of x, y and z; (1, 3, 2) gives 3.
	/// </summary>
	private float GetLargestComponent(Vector3 a)
	{
		float num = a.x;
		if (a.y > num)
		{
			num = a.y;
		}
		if (a.z > num)
		{
			num = a.z;
		}
		return num;
	}

	private void SetRenderersEnabled(bool a, Svelto.DataStructures.FasterList<Renderer> b)
	{
		int i = 0;
		int count = b.Count;
		while (i < count)
		{
			b[i].enabled = a;
			i++;
		}
	}

	internal void Setup(GameObject a, string b)
	{
		this.prefab = a;
		this.soundEvent = b;
		// Warms ten instances under the prefab name so early step events reuse them.
		this.ObjectPool.Preallocate(this.prefab.name, 10, () => GameObjectPoolExtensions.AddRecycleOnDisableForGameObject(this.ObjectPool, this.prefab, true, true));
	}

	private sealed class SpawnContext
	{
		internal SlotData Request;

		internal SpawnEffectHandler Owner;

		public SpawnContext()
		{
		}

		internal GameObject CreateInstance()
		{
			return GameObjectPoolExtensions.AddRecycleOnDisableForGameObject(this.Owner.ObjectPool, this.Owner.prefab, true, true);
		}

		internal void EnableRenderers()
		{
			this.Owner.SetRenderersEnabled(true, this.Request.icon.Renderers);
		}
	}
}
