internal interface IAlignmentStatus
{
    bool alignmentRectifing { get; }
}
