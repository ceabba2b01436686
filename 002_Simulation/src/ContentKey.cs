/*
 * Pairs a kind with an untyped payload; the two typed getters cast with as, so each returns null
 * when the payload is absent or of another type.
 */
using UnityEngine;

internal partial struct ContentKey
{
    private ContentKey.ContentKind _kind;

    private object _payload;

    public ContentKey(ContentKey.ContentKind kind, object payload = null)
    {
        _kind = kind;
        _payload = payload;
    }

    public ContentKey.ContentKind GetKind()
    {
        return _kind;
    }

    public string GetPayloadText()
    {
        // Throws NullReferenceException when the key was built with the default null payload.
        return _payload.ToString();
    }

    public MessageBase GetAsItemDefinition()
    {
        return _payload as MessageBase;
    }

    public ChatChannel GetAsRewardDefinition()
    {
        return _payload as ChatChannel;
    }
}
