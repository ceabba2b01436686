/*
 * Component notified when the alignment rectifier starts and when it ends.
 */
using Svelto.ES.Legacy;

internal interface IAlignmentRectifierListener : IComponent
{
    void AlignmentRectifierStarted();
    void AlignmentRectifierEnded();
} 
