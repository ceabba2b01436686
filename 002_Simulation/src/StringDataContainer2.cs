/*
 * Holds one string for GUI component data, packed at construction; only string is accepted for
 * packing or unpacking, and packing any other type stores an empty string.
 */
using System;

internal sealed class StringDataContainer2 : Robocraft.GUI.IGenericComponentDataContainer {
    private string data;

    public StringDataContainer2(string value) {
        this.PackData<string>(value);
    }

    public void PackData<T>(T value) {
        if (typeof(T) == typeof(string)) {
            this.data = (object) value as string;
        } else {
            this.data = string.Empty;
        }
    }

    public T UnpackData<T>() {
        if (typeof(T) == typeof(string)) {
            return (T) Convert.ChangeType(this.data, typeof(T));
        }
        // Asking for any type other than string also clears the stored string to empty, then
        // returns default(T).
        this.data = string.Empty;
        return default(T);
    }
}
