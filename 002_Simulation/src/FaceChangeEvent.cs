using Svelto.ECS.Legacy;

internal interface FaceChangeEvent
{
    bool value { get; }
    Dispatcher<FaceChangeEvent, int> GetFaceChanged();

    bool IsRemoved() { return value; }
    bool __n9389e8ef499b28cc36663699() { return value; }
}
