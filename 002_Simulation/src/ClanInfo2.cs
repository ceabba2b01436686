/*
 * Plain holder for a clan's name, nullable clan type and emblem bytes, each with a getter and
 * setter. Setters store what they are given, so the emblem array is shared with the caller.
 */
using System;
using SocialServiceLayer;
using UnityEngine;
using Object = UnityEngine.Object;

internal sealed class ClanInfo2
{
    private string clanName;

    private ClanType? clanType;

    private byte[] emblemData;

    public ClanInfo2()
    {
    }

    public string GetClanName()
    {
        return this.clanName;
    }

    public void SetClanName(string a)
    {
        this.clanName = a;
    }

    public ClanType? GetClanType()
    {
        return this.clanType;
    }

    public void SetClanType(ClanType? a)
    {
        this.clanType = a;
    }

    public byte[] GetEmblemData()
    {
        return this.emblemData;
    }

    public void SetEmblemData(byte[] a)
    {
        this.emblemData = a;
    }
}
