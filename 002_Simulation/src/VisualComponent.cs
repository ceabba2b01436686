/// <summary>
/// Read-write float holding a track speed value.
/// </summary>
internal interface VisualComponent {
    float trackSpeed { get; set; }
}
