using ProtoBuf;

[ProtoContract]
internal sealed class CardPoliciesRequestData
{
    public static readonly byte typeCode = (byte)'P';
}
