/// <summary>
/// Wraps a System.Array as a TypedValueBase and exposes it through typed accessors and the
/// object-typed GetValue/SetValue pair. CopyFrom takes its array from another ArrayValue or from a
/// BoxedValueData.
/// </summary>
internal sealed class ArrayValue : TypedValueBase {
 private System.Array array;

 public ArrayValue()
 {
 }

 public System.Array GetArray()
 {
  return this.array;
 }

 public void SetArray(System.Array value)
 {
  this.array = value;
 }

 [System.Runtime.CompilerServices.SpecialName]
 public override object GetValue()
 {
  return this.GetArray();
 }

 [System.Runtime.CompilerServices.SpecialName]
 public override void SetValue(object value)
 {
  this.SetArray((System.Array) value);
 }

 /// <summary>
 /// The clone gets the same array reference and value type, so the clone and the original share one
 /// array instance.
 /// </summary>
 public override TypedValueBase Clone()
 {
  ArrayValue copy = new ArrayValue();
  copy.SetArray(this.array);
  copy.SetValueType(this.GetValueType());
  return copy;
 }

 [System.Runtime.CompilerServices.SpecialName]
 public override int GetIndex()
 {
  return 9;
 }

 public override TypedValueBase CopyFrom(TypedValueBase source)
 {
  this.SetValueType(source.GetValueType());
  // Dispatches on the source's GetIndex: 9 is what ArrayValue reports, and 16 is read as a
  // BoxedValueData. The value type is copied before this switch, so it has already changed when an
  // unsupported kind throws.
  switch (source.GetIndex()) {
  case 9:
   this.SetArray(((ArrayValue) source).GetArray());
   break;
  case 16:
   this.SetArray((System.Array) ((BoxedValueData) source).GetValue4());
   break;
  default:
   throw new System.ArgumentOutOfRangeException();
  }
  return this;
 }
}
