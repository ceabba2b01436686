/*
 * Wraps GameAnalyticsEvent behind a static facade that posts game events and sets custom
 * dimensions. InitializeAnalytics sets the one shared static flag, and nearly every other method
 * checks that flag and returns silently when it is false, so anything sent before initialization
 * is dropped. ReportCustomArea is the exception: it logs and sets the custom area whether or not
 * the flag is set. Each PostEvent overload packs its string arguments into an array in parameter
 * order. Overloads that take a number pass it as a separate leading argument, and the price
 * methods first convert a float amount to integer hundredths.
 */
using Framework.Analytics;

internal static class AnalyticsReporter
{
    /// <summary>
    /// Starts false and is set to true only through CheckAnalyticsPosted; nothing shown sets it
    /// back to false.
    /// </summary>
    private static bool analyticsPosted = false;

    /// <summary>
    /// Marks the reporter as initialized. The argument is not read, and calling it again leaves the
    /// flag true.
    /// </summary>
    private static void CheckAnalyticsPosted(string customArea)
    {
        if (analyticsPosted)
        {
            return;
        }
        analyticsPosted = true;
    }

    /// <summary>
    /// Must run before any gated method can send anything. PostInit is called before the flag is
    /// set, so every event goes out after the library has been initialized.
    /// </summary>
    public static void InitializeAnalytics(string gameAnalyticsId, string gameAnalyticsKey)
    {
        GameAnalyticsEvent.PostInit(gameAnalyticsId, gameAnalyticsKey);
        // Logs a fixed prefix, looked up by numeric key, followed by the id.
        Utility.Console.Log(ObfuscatedStrings.GetString(1517083244) + gameAnalyticsId);
        CheckAnalyticsPosted(gameAnalyticsKey);
    }

    /// <summary>
    /// Formats the level number and name into one string with a fixed template, logs it, and sets
    /// it as the custom area. There is no flag check, so it also runs before initialization.
    /// </summary>
    public static void ReportCustomArea(int level, string levelName)
    {
        string customArea = string.Format(ObfuscatedStrings.GetString(1517083220), level, levelName);

        Utility.Console.Log(customArea);

        GameAnalyticsEvent.SetCustomArea(customArea);
    }

    public static void PostEvent(string eventId)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(new string[] { eventId });
    }

    public static void PostEvent(string eventId, int singlePlayerlevelIndex)
    {
        if (!analyticsPosted)
        {
            return;
        }

        // The level index travels as the event's numeric value, not inside the string array.
        GameAnalyticsEvent.PostEvent(singlePlayerlevelIndex, new string[] { eventId });
    }

    public static void PostEvent(string eventId, string description, int value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        // Array order is eventId then description, and value is passed separately. For example
        // ("kill", "laser", 3) sends value 3 with ["kill", "laser"].
        GameAnalyticsEvent.PostEvent(value, new string[] { eventId, description });
    }

    public static void PostEvent(string eventId, string description)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(new string[] { eventId, description });
    }

    public static void PostEvent(string eventId, string description, string extrainfo, int value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(value, new string[] { eventId, description, extrainfo });
    }

    /// <summary>
    /// Sends two events. The first carries a fixed tag and the two handler names as given. The
    /// second carries the names joined with a fixed separator, plus the exception message. In both
    /// of those strings, double quotes become single quotes and each CR or LF becomes a space, so
    /// "bad \"x\"\r\n" becomes "bad 'x'  ".
    /// </summary>
    public static void PostSanitizedEvent(string ClientHandlerName, string SimHandlerName, string ExceptionMessage)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(new string[] { ObfuscatedStrings.GetString(1517083201), ClientHandlerName, SimHandlerName });

        // Replace bad symbols
        string exceptionMessageFixed = ExceptionMessage.Replace('"', '\'');
        exceptionMessageFixed = exceptionMessageFixed.Replace('\n', ' ');
        exceptionMessageFixed = exceptionMessageFixed.Replace('\r', ' ');
        // Only this joined copy of the names is cleaned; the first event above used the raw names.
        string combinedHandlerMessage = ClientHandlerName + ObfuscatedStrings.GetString(1517061721) + SimHandlerName;
        combinedHandlerMessage = combinedHandlerMessage.Replace('"', '\'');
        combinedHandlerMessage = combinedHandlerMessage.Replace('\n', ' ');
        combinedHandlerMessage = combinedHandlerMessage.Replace('\r', ' ');
        GameAnalyticsEvent.PostEvent(new string[] { ObfuscatedStrings.GetString(1517083186), combinedHandlerMessage, exceptionMessageFixed });
    }

    public static void PostEvent(string eventId, string description, string extrainfo)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(new string[] { eventId, description, extrainfo });
    }

    public static void PostEvent(string eventId, string description, string extrainfo, string world, int value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(value, new string[] { eventId, description, extrainfo, world });
    }

    public static void PostEvent(string eventId, string description, string extrainfo, string world)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(new string[] { eventId, description, extrainfo, world });
    }

    public static void PostDefaultEvent(int value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(new string[] { ObfuscatedStrings.GetString(1517064056) });
    }

    /// <summary>
    /// Array order is fixed tag, then addition, then eventId, with the unsigned value passed as the
    /// numeric argument.
    /// </summary>
    public static void PostTaggedCountEvent(string eventId, uint value, string addition)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(value, new string[] { ObfuscatedStrings.GetString(1517083174), addition, eventId });
    }

    public static void PostValueEvent(string eventId, int value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(value, new string[] { ObfuscatedStrings.GetString(1517083153), eventId });
    }

    public static void PostScoreEvent(string eventId, int value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.PostEvent(value, new string[] { ObfuscatedStrings.GetString(1517084154), eventId });
    }

    public static void PostAmountEvent(string eventId, uint value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        // Two fixed tags come before eventId, so the id is always the third entry.
        GameAnalyticsEvent.PostEvent(value, new string[] { ObfuscatedStrings.GetString(1517084121), ObfuscatedStrings.GetString(1517084107), eventId });
    }

    public static void PostPurchaseEvent(string eventId, float value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        // Multiplies by 100 and truncates toward zero, so 2.5 becomes 250 and 1.239 becomes 123.
        // The business call gets a fixed string as its second argument and a fixed tag plus
        // eventId as its path.
        GameAnalyticsEvent.PostBusinessEvent((int) (value * 100f), ObfuscatedStrings.GetString(1517084093), new string[] { ObfuscatedStrings.GetString(1517084087), eventId });
    }

    public static void PostTaggedEvent(string item)
    {
        if (!analyticsPosted)
        {
            return;
        }

        // Uses the same fixed first tag as PostPurchaseEvent, but sends a plain event with no
        // value.
        GameAnalyticsEvent.PostEvent(new string[] { ObfuscatedStrings.GetString(1517084087), item });
    }

    public static void PostRevenueEvent(double cycleCost, float itemPrice)
    {
        if (!analyticsPosted)
        {
            return;
        }
        // The item price is sent in hundredths, truncated as in PostPurchaseEvent. cycleCost is
        // turned into text with ToString, which uses the current culture. The last entry is the
        // same fixed string the purchase and price methods pass to PostBusinessEvent.
        GameAnalyticsEvent.PostEvent((int) (itemPrice * 100f), new string[] { ObfuscatedStrings.GetString(1517084071), cycleCost.ToString(), ObfuscatedStrings.GetString(1517084093) });
    }

    /// <summary>
    /// The dimension setters are gated like the posting methods, so dimensions set before
    /// initialization are lost.
    /// </summary>
    public static void SetLevelDimension(string playerLevel)
    {
        if (!analyticsPosted)
        {
            return;
        }

        GameAnalyticsEvent.SetPlayerLevelCustomDimension(playerLevel);
    }

    public static void SetMenuButtonDimension(string explorationMode)
    {
        if (!analyticsPosted)
        {
            return;
        }
        GameAnalyticsEvent.SetPlayMenuButtonCustomDimension(explorationMode);
    }

    public static void SetTutorialDimension()
    {
        if (!analyticsPosted)
        {
            return;
        }
        GameAnalyticsEvent.SetPlayedTutorialCustomDimension();
    }

    public static void SetPremiumAbTestDimension(string premiumABTestGroup)
    {
        if (!analyticsPosted)
        {
            return;
        }
        GameAnalyticsEvent.SetCustomDimensionPremiumABTest(premiumABTestGroup);
    }

    public static void PostPriceEvent(string eventId, float value)
    {
        if (!analyticsPosted)
        {
            return;
        }

        // Same conversion and call shape as PostPurchaseEvent, differing only in the fixed first
        // path tag.
        GameAnalyticsEvent.PostBusinessEvent((int) (value * 100f), ObfuscatedStrings.GetString(1517084093), new string[] { ObfuscatedStrings.GetString(1517084046), eventId });
    }
}
