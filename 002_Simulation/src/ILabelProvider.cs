/// <summary>
/// Returns a label string from the implementing object.
/// </summary>
internal interface ILabelProvider
{
    string GetLabel();
}
