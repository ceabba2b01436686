/*
 * Forwards game events to AnalyticsReporter as fixed, looked-up event names with optional labels
 * or values. Many methods also post a second event under one shared category. analyticsEnabled
 * gates only the one-time events that are persisted in PlayerPrefs. Two timestamps throttle the
 * pulse and beat events to at most one per 60 seconds. Several helpers turn a number into a range
 * label before posting.
 */
using UnityEngine;

internal static class Telemetry {
	/// <summary>
	/// Read only by LogFirstLaunch, SaveFirstValue and SaveFirstFlag; every other method posts
	/// regardless of this flag.
	/// </summary>
	private static bool analyticsEnabled;

	/// <summary>
	/// Starts at -60 seconds, so a first call at any Time.time above zero passes the over-60-second
	/// check. For example, 0.5 minus -60 gives 60.5.
	/// </summary>
	private static float lastBeatTime = -1f * 60f;

	/// <summary>
	/// Same start rule as lastBeatTime, but tracked separately, so a pulse and a beat do not
	/// throttle each other.
	/// </summary>
	private static float lastPulseTime = -1f * 60f;

	public static void SetAnalyticsEnabled(bool enabled)
	{
		Telemetry.analyticsEnabled = enabled;
	}

	public static void LogKeyValue(string key, string value)
	{
		// Passes the pair to InitializeAnalytics rather than posting an event.
		AnalyticsReporter.InitializeAnalytics(key, value);
	}

	public static void LogFlagChange(string name, bool enabled)
	{
		// Both branches post under one category, choosing the action by enabled and using the name
		// as the label.
		if (enabled)
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062915), ObfuscatedStrings.GetString(1517062899), name);
		}
		else
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062915), ObfuscatedStrings.GetString(1517062883), name);
		}
	}

	public static void LogBoolOutcome(bool success)
	{
		if (success)
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062867), ObfuscatedStrings.GetString(1517062847));
		}
		else
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062867), ObfuscatedStrings.GetString(1517062828));
		}
	}

	public static void LogIntValue(int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062812), value);
	}

	public static void LogPlainEvent()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062786));
	}

	public static void LogFirstLaunch()
	{
		// Posted on every call; only the second event below is once-only.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062756), ObfuscatedStrings.GetString(1517062740), ObfuscatedStrings.GetString(1517062728));
		if (Telemetry.analyticsEnabled)
		{
			// When analytics is disabled, the stored flag is left untouched, so the once-only
			// event can still fire on a later call after enabling. Otherwise the event fires while
			// the stored int is not 1, and the flag is then set and saved immediately.
			int storedFlag = PlayerPrefs.GetInt(ObfuscatedStrings.GetString(1517062713), 0);
			if (storedFlag != 1)
			{
				AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517062673));
				PlayerPrefs.SetInt(ObfuscatedStrings.GetString(1517062713), 1);
				PlayerPrefs.Save();
			}
		}
	}

	public static void LogStateEntered()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062756), ObfuscatedStrings.GetString(1517063677), ObfuscatedStrings.GetString(1517062728));
	}

	public static void LogStateWithDetail(string detail)
	{
		// Uses the same category and action as the first event in LogFirstLaunch, with a
		// caller-supplied label.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062756), ObfuscatedStrings.GetString(1517062740), detail);
	}

	public static void LogStateAndPing(string detail)
	{
		// Reuses the action from LogStateEntered, then posts to the shared category.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062756), ObfuscatedStrings.GetString(1517063677), detail);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063664));
	}

	public static void LogThrottledPulse()
	{
		// For example, with the last pulse at 100 a call at 150 is dropped (difference 50), while
		// a call at 161 posts and moves the mark to 161.
		if (Time.time - Telemetry.lastPulseTime > 60f)
		{
			Telemetry.lastPulseTime = Time.time;
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063643));
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063620));
		}
	}

	public static void LogSecondaryPulse()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063601));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063587));
	}

	public static void LogThrottledBeat()
	{
		// Same throttle as LogThrottledPulse, using its own timestamp.
		if (Time.time - Telemetry.lastBeatTime > 60f)
		{
			Telemetry.lastBeatTime = Time.time;
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063561));
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063540));
		}
	}

	public static void LogNamedPulse(string name)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063523), name);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063507));
	}

	public static void LogHeartbeatA()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063476));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063458));
	}

	public static void LogHeartbeatB()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063428));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063400));
	}

	public static void LogHeartbeatC()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063374));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063352));
	}

	public static void LogHeartbeatD()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063334));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063305));
	}

	public static void LogMarker()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063272));
	}

	public static void LogMarkerWithPing()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063244));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063231));
	}

	public static void LogPing()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517063206));
	}

	public static void LogPingAlt()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063181));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517064176));
	}

	public static void LogUintCount(uint count)
	{
		// The uint count is cast to int, so values above int.MaxValue become negative.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064151), ObfuscatedStrings.GetString(1517064130), (int)count);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517064123));
	}

	public static void LogUintMarker(uint value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064103), (int)value);
	}

	public static void LogLevelReached(int level)
	{
		// Sets the level-range dimension, then posts the default event, the shared-category event
		// and the level formatted with a looked-up format string.
		Telemetry.UpdateLevelDimension(level);
		AnalyticsReporter.PostDefaultEvent(level);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517064078));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064056), level.ToString(ObfuscatedStrings.GetString(1517064046)));
	}

	public static void LogPairCount(int first, int second)
	{
		// The label is the first number, a looked-up separator and the second number; for example,
		// 3 and 7 produce "3", the separator and "7".
		string label = string.Concat(new object[]
		{
			string.Empty,
			first,
			ObfuscatedStrings.GetString(1517064039),
			second
		});
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064031), label);
	}

	public static void LogSlotPair(string name, int slot, int percent)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064005), ObfuscatedStrings.GetString(1517063990) + slot, percent);
		// The two events split 100 between them. For example, a percent of 30 posts 30 and 70; the
		// percent is not clamped.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063977), ObfuscatedStrings.GetString(1517063990) + slot, 100 - percent);
	}

	public static void LogTierProgress(int tier, int step, int currentValue, int nextValue)
	{
		int nextStep = step + 1;
		// A step of 10 or more pins both events to step 10, with values 10 and 0. A step of 4
		// posts step 4 with currentValue and step 5 with nextValue.
		if (nextStep > 10)
		{
			step = 10;
			currentValue = 10;
			nextStep = 10;
			nextValue = 0;
		}
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063962) + tier, ObfuscatedStrings.GetString(1517063937) + step.ToString(ObfuscatedStrings.GetString(1517063924)), currentValue);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063962) + tier, ObfuscatedStrings.GetString(1517063937) + nextStep.ToString(ObfuscatedStrings.GetString(1517063924)), nextValue);
	}

	public static void LogIndexedValue(int index, int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063917) + index, ObfuscatedStrings.GetString(1517063937) + value.ToString(ObfuscatedStrings.GetString(1517063924)));
	}

	public static void LogIndexedPercent(int index, float ratio)
	{
		// The ratio is scaled to a whole percent, so 0.456 becomes 46.
		int percent = Mathf.RoundToInt(ratio * 100f);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063884), ObfuscatedStrings.GetString(1517063856) + index.ToString(ObfuscatedStrings.GetString(1517063924)), percent);
	}

	public static void LogUintRange(uint start, uint end)
	{
		// Posts one event per index from start inclusive to end exclusive; for example, 2 and 5
		// post 2, 3 and 4. A start at or past the end posts nothing.
		for (uint index = start; index < end; index += 1u)
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063844), index.ToString(ObfuscatedStrings.GetString(1517064046)));
		}
	}

	public static void LogFlaggedCountA(uint count, bool flag)
	{
		string outcome;
		// The flag picks one of two shared outcome labels; the F-variants differ only in the
		// action string.
		if (flag)
		{
			outcome = ObfuscatedStrings.GetString(1517063827);
		}
		else
		{
			outcome = ObfuscatedStrings.GetString(1517063809);
		}
		string label = outcome;
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063792), ObfuscatedStrings.GetString(1517063781), label, (int)count);
	}

	public static void LogFlaggedCountB(uint count, bool flag)
	{
		string outcome;
		if (flag)
		{
			outcome = ObfuscatedStrings.GetString(1517063827);
		}
		else
		{
			outcome = ObfuscatedStrings.GetString(1517063809);
		}
		string label = outcome;
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063792), ObfuscatedStrings.GetString(1517063770), label, (int)count);
	}

	public static void LogFlaggedCountC(uint count, bool flag)
	{
		string outcome;
		if (flag)
		{
			outcome = ObfuscatedStrings.GetString(1517063827);
		}
		else
		{
			outcome = ObfuscatedStrings.GetString(1517063809);
		}
		string label = outcome;
		// Same pattern as LogFlaggedCountA, with its own action.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063792), ObfuscatedStrings.GetString(1517063755), label, (int)count);
	}

	public static void LogStringOne(string value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063741), value, 1);
	}

	public static void LogCountY(uint count)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063718), (int)count);
	}

	public static void LogCountZ(uint count)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063702), (int)count);
	}

	public static void LogCountA(uint count)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063685), (int)count);
	}

	public static void LogIntFlag(int value, bool flag)
	{
		if (flag)
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064693), ObfuscatedStrings.GetString(1517064675), value);
		}
		else
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064693), ObfuscatedStrings.GetString(1517064653), value);
		}
	}

	public static void LogBoolPing(bool flag)
	{
		if (flag)
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517064632));
		}
		else
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517064614));
		}
	}

	public static void LogOptionalPair(string first, string second)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064589), first);
		// The first value is always posted, even if empty; the second only when it is non-empty.
		if (!string.IsNullOrEmpty(second))
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064569), second);
		}
	}

	public static void LogOptionalPairs(string first, string second)
	{
		// Each value is posted independently and skipped when it is null or empty.
		if (!string.IsNullOrEmpty(first))
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064549), first);
		}
		if (!string.IsNullOrEmpty(second))
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064527), second);
		}
	}

	public static void LogEventWithPing()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064497));
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517062690), ObfuscatedStrings.GetString(1517064476));
	}

	public static void LogInt(int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064459), value);
	}

	public static void LogDefaultEvent()
	{
		// Shares its category and action with LogAltEvent; only the label differs.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064432), ObfuscatedStrings.GetString(1517064421), ObfuscatedStrings.GetString(1517064408));
	}

	public static void LogAltEvent()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064432), ObfuscatedStrings.GetString(1517064421), ObfuscatedStrings.GetString(1517064393));
	}

	public static void LogTimedEvent()
	{
		// Shares its category and action with LogTimedAltEvent; the action string is also used by
		// LogFlaggedCountF.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064432), ObfuscatedStrings.GetString(1517064372), ObfuscatedStrings.GetString(1517064367));
	}

	public static void LogTimedAltEvent()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064432), ObfuscatedStrings.GetString(1517064372), ObfuscatedStrings.GetString(1517064347));
	}

	public static void LogSimple()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064328));
	}

	public static void LogSimpleAlt()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064308));
	}

	public static void LogBoolVariant(bool flag)
	{
		if (flag)
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064291), ObfuscatedStrings.GetString(1517064261));
		}
		else
		{
			AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064291), ObfuscatedStrings.GetString(1517064246));
		}
	}

	public static void LogNamedUint(string name, uint count)
	{
		// The tag is the same looked-up string used as the action in LogUintCount.
		AnalyticsReporter.PostTaggedCountEvent(name, count, ObfuscatedStrings.GetString(1517064130));
	}

	public static void LogNamedUintSet(string name, uint count)
	{
		// Prefixes the name with a looked-up string and posts an amount of 1.
		AnalyticsReporter.PostAmountEvent(ObfuscatedStrings.GetString(1517064231) + name, 1u);
	}

	public static void LogNamedInt(string name, int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064208), name, value);
	}

	public static void LogNamedString(string name, string value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064193), name, value);
	}

	public static void LogBare()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065196));
	}

	public static void LogIntOnly(int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065176), value);
	}

	public static void LogBoolLabel(bool flag)
	{
		string category = ObfuscatedStrings.GetString(1517065154);
		string label;
		if (flag)
		{
			label = ObfuscatedStrings.GetString(1517065131);
		}
		else
		{
			label = ObfuscatedStrings.GetString(1517065113);
		}
		AnalyticsReporter.PostEvent(category, label);
	}

	public static void LogIntAlt(int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065098), value);
	}

	public static void DoNothing()
	{
	}

	public static void LogPairNamed(string first, string second)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065076), first, second);
	}

	public static void LogStringAlt(string value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065058), value);
	}

	public static void LogCrateCategory(Loot.CrateCategory category)
	{
		// Enum values are posted by their ToString names.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065013), category.ToString());
	}

	public static void LogCrateRarity(Loot.CrateCategory category, Loot.CubeRarity rarity)
	{
		// Category and rarity names become the action and the label.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064987), category.ToString(), rarity.ToString());
	}

	public static void LogCrateRarityAlt(Loot.CrateCategory category, Loot.CubeRarity rarity)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064958), category.ToString(), rarity.ToString());
	}

	public static void LogBareA()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064929));
	}

	public static void LogBareB()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064901));
	}

	public static void LogTwoInts(int first, int second)
	{
		// CubeInventory2 calls this with the committed total value and the total cube count.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064875), first);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064849), second);
	}

	public static void LogTwoIntsAlt(int first, int second)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064825), first);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064803), second);
	}

	public static void LogBareC()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064773));
	}

	public static void LogIntString(int value)
	{
		// The value is sent as text, formatted with the current culture.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064741), value.ToString());
	}

	public static void SetFloatValue(string name, float value)
	{
		AnalyticsReporter.PostPriceEvent(name, value);
	}

	public static void LogUintWithTick(uint level)
	{
		// Buckets the level into a dimension before posting it formatted.
		Telemetry.UpdateLevelDimension((int)level);
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517064711), level.ToString(ObfuscatedStrings.GetString(1517064046)));
	}

	public static void SaveFirstValue(string value)
	{
		if (Telemetry.analyticsEnabled)
		{
			// PlayerPrefs returns a string of length zero for a missing key, so only the first
			// value is stored. That first value also sets the dimension, and later calls change
			// nothing.
			string storedValue = PlayerPrefs.GetString(ObfuscatedStrings.GetString(1517065707));
			if (storedValue.Length == 0)
			{
				AnalyticsReporter.SetMenuButtonDimension(value);
				PlayerPrefs.SetString(ObfuscatedStrings.GetString(1517065707), value);
				PlayerPrefs.Save();
			}
		}
	}

	public static void SaveFirstFlag()
	{
		if (Telemetry.analyticsEnabled)
		{
			// Like LogFirstLaunch, this sets the dimension once per stored flag and saves the flag
			// right away.
			int storedFlag = PlayerPrefs.GetInt(ObfuscatedStrings.GetString(1517065669), 0);
			if (storedFlag != 1)
			{
				AnalyticsReporter.SetTutorialDimension();
				PlayerPrefs.SetInt(ObfuscatedStrings.GetString(1517065669), 1);
				PlayerPrefs.Save();
			}
		}
	}

	public static void LogStringDirect(string value)
	{
		// Sets a dimension rather than posting an event.
		AnalyticsReporter.SetPremiumAbTestDimension(value);
	}

	public static void LogNamedIntPair(string name, int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065635), name, value);
		// Posts the value, then posts it again through LogNamedPairInt under a looked-up category.
		Telemetry.LogNamedPairInt(ObfuscatedStrings.GetString(1517065607), name, value);
	}

	public static void LogRatio(string name, int total, int divisor)
	{
		// The divisor is raised to at least 1, so zero or negative divisors act as 1. Integer
		// division truncates, so 25 over 4 gives 6.
		int catalystIDAmount = total / Mathf.Max(divisor, 1);
		AnalyticsReporter.PostValueEvent(name, total);
		AnalyticsReporter.PostScoreEvent(name, catalystIDAmount);
	}

	public static void LogNamedPairInt(string category, string name, int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065588), category, name, value);
	}

	public static void LogNamedIntAlt(string name, int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065564), name, value);
	}

	public static void LogRangeBucket(float value)
	{
		// The value is clamped to 0 to 500 and bucketed by hundreds. For example, 230 gives 200
		// and 300; 300 gives equal bounds, which become 300 and 400; 700 clamps to 500 and gives
		// 500 and 600.
		value = Mathf.Clamp(value, 0f, 500f);
		int lower = Mathf.FloorToInt(value / 100f);
		int upper = Mathf.CeilToInt(value / 100f);
		if (upper == lower)
		{
			upper++;
		}
		string label = string.Concat(new object[]
		{
			lower * 100f,
			ObfuscatedStrings.GetString(1517065543),
			upper * 100f
		});
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065529), label);
	}

	public static void LogStringIntAlt(string name, int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065504), name, value);
	}

	public static void LogStringOnly(string value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065464), value);
	}

	public static void LogBareD()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065431));
	}

	public static void LogFlagOn()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065404), ObfuscatedStrings.GetString(1517065384));
	}

	public static void LogFlagOff()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065404), ObfuscatedStrings.GetString(1517065365));
	}

	public static void LogStringIntB(string name, int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065344), name, value);
	}

	public static void LogFlaggedCountD(uint count, bool flag)
	{
		string outcome;
		if (flag)
		{
			outcome = ObfuscatedStrings.GetString(1517063827);
		}
		else
		{
			outcome = ObfuscatedStrings.GetString(1517063809);
		}
		string label = outcome;
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063792), ObfuscatedStrings.GetString(1517065311), label, (int)count);
	}

	public static void LogFlaggedCountE(uint count, bool flag)
	{
		string outcome;
		if (flag)
		{
			outcome = ObfuscatedStrings.GetString(1517063827);
		}
		else
		{
			outcome = ObfuscatedStrings.GetString(1517063809);
		}
		string label = outcome;
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063792), ObfuscatedStrings.GetString(1517065293), label, (int)count);
	}

	public static void LogFlaggedCountF(uint count, bool flag)
	{
		string outcome;
		if (flag)
		{
			outcome = ObfuscatedStrings.GetString(1517063827);
		}
		else
		{
			outcome = ObfuscatedStrings.GetString(1517063809);
		}
		string label = outcome;
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517063792), ObfuscatedStrings.GetString(1517064372), label, (int)count);
	}

	public static void LogUintB(uint value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065280), (int)value);
	}

	public static void LogIntC(int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065261), value);
	}

	public static void LogIntD(int value)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517065232), value);
	}

	public static void LogBucketTime(string name, int seconds)
	{
		// Buckets seconds into whole minutes. For example, 150 seconds gives 2 and 3, and 120
		// seconds gives equal bounds, which become 2 and 3.
		int lowerMinute = Mathf.FloorToInt((float)seconds / 60f);
		int upperMinute = Mathf.CeilToInt((float)seconds / 60f);
		if (upperMinute == lowerMinute)
		{
			upperMinute++;
		}
		string label = string.Concat(new object[]
		{
			lowerMinute,
			ObfuscatedStrings.GetString(1517065543),
			upperMinute
		});
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517066229), name, label);
	}

	public static void LogStringTag(string tag)
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517066210), tag);
	}

	private static void UpdateLevelDimension(int level)
	{
		// Searches upper bounds 10, 20 and so on up to 150. For example, level 37 stops at 40,
		// giving 31 to 40, and any level of 10 or below gives 1 to 10. Above 150 the loop ends
		// with upper at 160, giving 151 to 160.
		int upper = 10;
		for (; upper <= 150; upper += 10)
		{
			if (level <= upper)
			{
				break;
			}
		}
		int lower = upper - 9;
		// The bounds are formatted with a looked-up format string.
		string label = string.Format(ObfuscatedStrings.GetString(1517066179), lower, upper);
		AnalyticsReporter.SetLevelDimension(label);
	}

	public static void LogBareE()
	{
		// Like LogBareF and LogBareG, this posts a single looked-up event name with no value.
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517066149));
	}

	public static void LogBareF()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517066121));
	}

	public static void LogBareG()
	{
		AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517066091));
	}
}
