internal interface TransformComponent
{
    bool isEnabled { get; }
}
