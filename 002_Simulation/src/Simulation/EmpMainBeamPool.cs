/*
 * Returns beam effects to the pool and deactivates their game objects, so pooled beams stay hidden
 * until they are reused.
 */
namespace Simulation
{
	public sealed class EmpMainBeamPool : ObjectPool<EmpMainBeamBehaviour>
	{
		public override void Recycle(EmpMainBeamBehaviour obj, int poolId)
		{
			base.Recycle(obj, poolId);
            obj.gameObject.SetActive(false);
		}

		public override void Recycle(EmpMainBeamBehaviour obj, string poolId)
		{
			base.Recycle(obj, poolId);
             obj.gameObject.SetActive(false);
		}
	}
}
