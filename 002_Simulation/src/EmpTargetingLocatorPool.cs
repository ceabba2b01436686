internal sealed class EmpTargetingLocatorPool : ObjectPool<Simulation.EmpTargetingLocatorMonoBehaviour> {
    // Initializes a new instance of the EmpTargetingLocatorPool class.
    public EmpTargetingLocatorPool() {
    }

    // Recycles an object into the pool and deactivates it.
    public override void Recycle(Simulation.EmpTargetingLocatorMonoBehaviour locator, int poolId) {
        base.Recycle(locator, poolId);
        locator.gameObject.SetActive(false);
    }

    // Recycles an object into the pool and deactivates it.
    public override void Recycle(Simulation.EmpTargetingLocatorMonoBehaviour locator, string poolName) {
        base.Recycle(locator, poolName);
        locator.gameObject.SetActive(false);
    }
}
