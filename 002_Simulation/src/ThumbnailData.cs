/*
 * Holds a thumbnail texture together with its name and thumbnail type.
 */
using Mothership.Garage.Thumbnail;
using UnityEngine;

sealed class ThumbnailData
{
    public Texture2D Thumbnail;
    public string Name;
    public Mothership.Garage.Thumbnail.ThumbnailType Type;
}
