/*
 * Accepts a ColorRgba color and reports an integer capacity.
 */
using UnityEngine;


interface IItemReceiver
{
        void SetColor(ColorRgba p0);
        int GetCapacity();
        void Attach(ColorRgba color);
        int GetNodeId();
}
