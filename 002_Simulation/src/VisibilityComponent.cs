internal interface VisibilityComponent
{
    bool updateRequired { get; set; }
}
