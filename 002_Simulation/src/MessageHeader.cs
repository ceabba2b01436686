/*
 * Plain holder for a message's tags, entries, sequence, name, code and flags byte, set and read
 * through get and set pairs with no validation.
 */
using ExitGames.Client.Photon;
using Svelto.Command;
using Svelto.DataStructures;
using Svelto.ESX;
using Svelto.ObjectManagement;
using Svelto.ServiceLayer;
using Svelto.Utilities;
using Svelto.WeakEvents;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class MessageHeader
{
    public ArgumentInfo[] GetTags() { return _tags; }
    public void SetTags(ArgumentInfo[] value)
    {
        _tags = value;
    }

    public ArrayTypeToken[] GetEntries() { return _entries; }
    public void SetEntries(ArrayTypeToken[] value)
    {
        _entries = value;
    }

    public int GetSequence() { return _sequence; }
    public void SetSequence(int value)
    {
        _sequence = value;
    }
    public string GetName() { return _name; }
    public void SetName(string value)
    {
        _name = value;
    }
    public int GetCode() { return _code; }
    public void SetCode(int value)
    {
        _code = value;
    }

    public byte GetFlags() { return _flags; }
    public void SetFlags(byte value)
    {
        _flags = value;
    }

    /// <summary>
    /// True when bit 0 of the flags is set: flags 5 (binary 101) give true, and 4 gives false.
    /// </summary>
    public bool IsLowBitSet()
    {
        return (GetFlags() & 1) != 0;
    }

    byte _flags;
    ArgumentInfo[] _tags;
    ArrayTypeToken[] _entries;
    int _sequence;
    /// <summary>
    /// Name stays null and code 0 until they are set.
    /// </summary>
    string _name = null;
    int _code = 0;
}
