/*
 * Turns NGUI clicks on a party member widget into ClickEventData and sends them, or any other
 * object, up the transform hierarchy through a BubbleSignal aimed at PartyGUIView.
 */
using UnityEngine;

using Svelto.SignalChain;

namespace Mothership
{
    public class PartyMemberClickForwarder : MonoBehaviour
    {
        public UIWidget button;
        public int index = -1;

        BubbleSignal<PartyGUIView>              _bubble;
        
        void Start()
        {
            // Created in Start, so OnClick or Dispatch arriving before Start would find _bubble
            // null.
            _bubble = new BubbleSignal<PartyGUIView>(transform);
        }

        public void OnClick()
        {
            MouseButton mousebutton;
            // NGUI gives mouse buttons the touch ids -1, -2 and -3; any other id, such as a finger
            // touch, is reported as MIDDLE.
            switch(UICamera.currentTouchID)
            {
                case -1:
                    mousebutton = MouseButton.LEFT;
                    break;
                case -2:
                    mousebutton = MouseButton.RIGHT;
                    break;
                case -3:
                default:
                    mousebutton = MouseButton.MIDDLE;
                    break;
            }
            
            _bubble.TargetedDispatch(new ClickEventData(button, index, string.Empty, mousebutton));
        }
        
        public void Dispatch(object o)
        {
            _bubble.TargetedDispatch(o);
        }
    }
}
