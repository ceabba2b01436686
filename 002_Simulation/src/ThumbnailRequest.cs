/*
 * Pairs an id string with a thumbnail kind as plain data.
 */
using Mothership.Garage.Thumbnail;

internal sealed class ThumbnailRequest {
    public string Id;
    public ThumbnailType ThumbnailKind;
}
