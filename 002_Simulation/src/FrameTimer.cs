/*
 * Measures wall-clock seconds elapsed since the last reset, in UTC.
 */
using System;

class FrameTimer
{
   /// <summary>
   /// Static, so every FrameTimer shares one start time; until ResetTimer runs it is MinValue,
   /// which gives a huge elapsed value.
   /// </summary>
   static DateTime  startTime = DateTime.MinValue;

    public float GetElapsedSeconds()
    {
        return (float)(DateTime.UtcNow - startTime).TotalSeconds;
    }

    public void ResetTimer()
    {
        startTime = DateTime.UtcNow;
    }
}
