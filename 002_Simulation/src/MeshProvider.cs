internal interface MeshProvider
{
    float cameraDelay { get; }
    float cameraTime { get; }
    float teleportTime { get; }
}
