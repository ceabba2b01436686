/// <summary>
/// A plain holder for a rigidbody and its state; Position and Velocity start at zero, Body starts
/// null and IsActive starts false.
/// </summary>
internal sealed class PhysicsBodyState {
    public bool IsActive;
    public UnityEngine.Rigidbody Body;
    public UnityEngine.Vector3 Position = UnityEngine.Vector3.zero;
    public UnityEngine.Vector3 Velocity = UnityEngine.Vector3.zero;

    public PhysicsBodyState() {
    }
}
