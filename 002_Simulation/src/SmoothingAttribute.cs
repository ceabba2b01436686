/// <summary>
/// Marks a method, at most once, with a float smoothing value.
/// </summary>
[System.AttributeUsageAttribute(System.AttributeTargets.Method, AllowMultiple = false)]
internal sealed class SmoothingAttribute : System.Attribute {

 public float Smoothing;

 public SmoothingAttribute(float smoothing) {
  this.Smoothing = smoothing;
 }
}
