/*
 * A serializable value that pairs a hash string with a file size, both set through the
 * constructor.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;

[System.Serializable]
public struct HashInfo
{
    public string hash;
    public int fileSize;

    public HashInfo( string hash, int fileSize )
    {
        this.hash = hash;
        this.fileSize = fileSize;
    }
}
