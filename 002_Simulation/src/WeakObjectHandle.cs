/// <summary>
/// Holds an object through a weak reference so it can still be garbage collected, keeping the hash
/// taken at construction so the holder's hash never changes. All equality goes through the ==
/// operator, which matches two holders only while both targets are alive and are the same object.
/// </summary>
internal sealed class WeakObjectHandle<T0> : System.IEquatable<WeakObjectHandle<T0>> where T0 : class {
	private int hashCode;

	private System.WeakReference reference;

	public WeakObjectHandle(T0 target) {
		reference = new global::System.WeakReference(target);
		// The target must not be null, since its hash is read here.
		hashCode = target.GetHashCode();
	}

	public bool IsTargetAlive() {
		return reference.IsAlive;
	}

	public T0 GetTarget() {
		// Returns null once the target has been collected.
		return (T0)reference.Target;
	}

	public override bool Equals(global::System.Object other) {
		if (other is WeakObjectHandle<T0>) {
			return Equals((WeakObjectHandle<T0>)other);
		}
		return false;
	}

	public bool Equals(WeakObjectHandle<T0> other) {
		return this == other;
	}

	public override int GetHashCode() {
		return hashCode;
	}

	public static bool operator !=(WeakObjectHandle<T0> left, WeakObjectHandle<T0> right) {
		return !(left == right);
	}

	public static bool operator ==(WeakObjectHandle<T0> left, WeakObjectHandle<T0> right) {
		if (global::System.Object.ReferenceEquals(left, null) || global::System.Object.ReferenceEquals(right, null)) {
			return global::System.Object.ReferenceEquals(left, right);
		}
		if (left.hashCode != right.hashCode) {
			return false;
		}
		// Copying the targets into locals keeps them alive while they are compared.
		T0 leftTarget = (T0)left.reference.Target;
		T0 rightTarget = (T0)right.reference.Target;
		if (((global::System.Object)leftTarget == null) || ((global::System.Object)rightTarget == null)) {
			return false;
		}
		// The casts to object force a reference comparison.
		return (global::System.Object)leftTarget == (global::System.Object)rightTarget;
	}
}
