/*
 * Formats a number of seconds as a minutes and seconds string, or an hours, minutes and seconds
 * string. The parts are joined with a fixed separator, and each part after the first uses a fixed
 * number format.
 */
using UnityEngine;

internal sealed class TimeFormatter
{
    public static string FormatTime(float time)
    {
        int num = Mathf.FloorToInt(time / 60f);
        // For example, 125.7 seconds gives 2 minutes and 5 whole seconds; the fraction is dropped.
        int num2 = Mathf.FloorToInt(time - (float)(num * 60));
        return num.ToString() + ObfuscatedStrings.GetString(1517084563) + num2.ToString(ObfuscatedStrings.GetString(1517063924));
    }

    public static string FormatDuration(int time)
    {
        int num = Mathf.FloorToInt((float)time / 60f);
        time = Mathf.FloorToInt((float)(time - num * 60));
        // For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds.
        int num2 = Mathf.FloorToInt((float)num / 60f);
        num = Mathf.FloorToInt((float)(num - num2 * 60));
        return num2.ToString() + ObfuscatedStrings.GetString(1517084563) + num.ToString(ObfuscatedStrings.GetString(1517063924)) + ObfuscatedStrings.GetString(1517084563) + time.ToString(ObfuscatedStrings.GetString(1517063924));
    }
}
