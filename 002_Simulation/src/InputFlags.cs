/// <summary>
/// Immutable set of three input flags (held, pressed, released), fixed by the constructor.
/// </summary>
internal struct InputFlags {
    public readonly bool Held;

    public readonly bool Pressed;

    public readonly bool Released;

    public InputFlags(bool held, bool pressed, bool released) {
        Held = held;
        Pressed = pressed;
        Released = released;
    }
}
