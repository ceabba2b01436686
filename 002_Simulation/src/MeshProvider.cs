internal interface MeshProvider
{
    float cameraDelay { get; set; }
    float cameraTime { get; set; }
    float teleportTime { get; set; }
}
