/*
 * Serializable toggle pairing an on/off flag with an integer priority, for protobuf-net.
 */
using ProtoBuf;
using System;

[ProtoContract]
internal sealed class FeatureToggle
{
    [Obsolete("Used only by Protobuf")]
    public FeatureToggle()
    {
    }

    public FeatureToggle(bool enabled, int priority)
    {
        Enabled = enabled;
        Priority = priority;
    }

    /// <summary>
    /// The tag numbers 1 and 2 are the wire format, so changing them breaks reading previously
    /// serialized data.
    /// </summary>
    [ProtoMember(1)]
    public bool Enabled { get; set; }

    [ProtoMember(2)]
    public int Priority { get; set; }
}
