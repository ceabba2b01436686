/*
 * Serializable record of an asset's name and size.
 */
using System;
using Photon;

[Serializable]
internal sealed class AssetData
{
    public string assetName;
    public long assetSize;

    public override string ToString()
    {
        // Integer division by 1024 rounds down, so a size of 2047 prints as 1.
        return "AssetData:" + assetName + " Size:" + assetSize / 1024;
    }
}
