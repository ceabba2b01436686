/*
 * Holds one ClanType behind the generic pack/unpack container interface; both methods act only
 * when T is ClanType, so other types are ignored on pack and give default(T) on unpack.
 */
using System;
using SocialServiceLayer;


internal sealed class ClanTypeContainer : Robocraft.GUI.IGenericComponentDataContainer
{
    private ClanType _activeClanType;

    public ClanTypeContainer(ClanType activeClanType)
    {
        this.PackData<ClanType>(activeClanType);
    }

    public void PackData<T>(T value)
    {
        if (typeof(T) == typeof(ClanType))
        {
            // Goes through the enum's integer value, so the cast restores the same member.
            _activeClanType = (ClanType)Convert.ToInt32(value);
        }
    }

    public T UnpackData<T>()
    {
        if (typeof(T) == typeof(ClanType))
        {
            T val = (T)Convert.ChangeType(_activeClanType, typeof(T));
            return val;
        }
        return default(T);
    }
}
