/*
 * Chain listener that shows on the attached UILabel the payload text of ContentKey messages whose
 * kind equals eventType; other messages are ignored. The label is fetched on the first matching
 * message and then cached.
 */
using UnityEngine;
using Svelto.SignalChain;

[RequireComponent(typeof(UILabel))]
class ShowTextOnChatEvent : MonoBehaviour, IChainListener
{
    public ContentKey.ContentKind eventType = ContentKey.ContentKind.PlayerWantsToFire;

    private UILabel                     _label;

    public void Listen(object obj)
    {
        if (obj is ContentKey)
        {
            var msg = (ContentKey)obj;

            if (msg.GetKind() == eventType)
            {
                if (_label == null)
                {
                    _label = GetComponent<UILabel>();
                }

                _label.text = msg.GetPayloadText();
            }
        }
    }
}
