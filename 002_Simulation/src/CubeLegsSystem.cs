/// <summary>
/// Binds a leg animator to the first Rigidbody under the root, then each frame updates it and, for
/// every visible leg with a non-null T, refreshes cached values before computing target and
/// physics; nothing runs without legs.
/// </summary>
internal sealed class CubeLegsSystem : ICubeTarget {

 public CubeLegsSystem(UnityEngine.GameObject root) {
  UnityEngine.Rigidbody body = root.GetComponentInChildren<UnityEngine.Rigidbody>();
  this.LegAnimator = new CubeLegAnimator(body.gameObject);
 }

 public override void UpdateBody(float deltaTime) {
  if (this.Legs.Count <= 0) {
   return;
  }
  this.LegAnimator.Update(deltaTime);
 }

 public override void UpdateLegs(float deltaTime) {
  if (this.Legs.Count <= 0) {
   return;
  }
  for (int i = 0; i < this.Legs.Count; i++) {
   Simulation.CubeLeg leg = this.Legs[i];
   if (leg.T == null) {
    continue;
   }
   if (!leg.isHidden) {
    leg.UpdateCachedValues();
    this.UpdateLegTarget(leg, deltaTime);
    this.UpdateLegPhysics(leg, deltaTime);
   }
  }
 }
}
