internal interface VisibilityComponent : eu
{
    bool updateRequired { get; set; }
}
