using Svelto.ECS.Legacy;

internal interface FaceChangeEvent
{
    bool value { get; }
    Dispatcher<FaceChangeEvent, int> GetFaceChanged();
}
