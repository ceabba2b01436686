/*
 * Shows the player's account tier and remaining premium time in two labels, using state from the
 * injected PremiumTimeManager. Start subscribes UpdateUI to premium time changes and localization
 * changes, then runs an endless coroutine on the TaskRunner that refreshes one second later and
 * every 30 seconds after that. OnDestroy removes both subscriptions. Every refresh path ends in
 * UpdateUI, which picks colors and localized text for lifetime premium, timed premium or standard
 * accounts.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Svelto.Tasks;
using UnityEngine;

[SuppressMessage("ReSharper", "CheckNamespace")]
[SuppressMessage("ReSharper", "UnusedMember.Local")]
[SuppressMessage("ReSharper", "UnusedMember.Global")]
[SuppressMessage("ReSharper", "NotAccessedField.Global")]

// ReSharper disable once CheckNamespace
internal sealed class PremiumAccountIndicator : MonoBehaviour
{
    public UILabel accountType;
    public UILabel accountTime;
    public Color premmiumTitleColor;
    public Color premmiumTimeColor;
    public Color standartTitleColor;
    public Color standartTimeColor;

    [Svelto.IoC.Inject]
    internal PremiumTimeManager premiumMembership { private get; set; }

    private Animation _animation;

    /// <summary>
    /// One buffer reused across refreshes; UpdateUI clears it by setting Length to 0 instead of
    /// allocating a new one each time.
    /// </summary>
    private readonly StringBuilder _timeLeftSB = new StringBuilder();

    private void Start()
    {
        // Initial time text, shown until the first refresh one second after Start.
        accountTime.text = ObfuscatedStrings.GetString(1517037246);

        // Needs premiumMembership to be injected before Start runs, or this call fails.
        premiumMembership.AddTimeListener(ForceUpdate);
        Localization.onLocalize += UpdateUI;
        TaskRunner.Instance.Run(UpdateTimer);
    }

    private void OnDestroy()
    {
        premiumMembership.RemoveTimeListener(ForceUpdate);
        Localization.onLocalize -= UpdateUI;
    }

    /// <summary>
    /// The size of the change is ignored; any change to premium time redraws both labels from the
    /// manager's current state.
    /// </summary>
    private void ForceUpdate(TimeSpan timeChange)
    {
        UpdateUI();
    }

    private IEnumerator UpdateTimer()
    {

        while (true)
        {
            // The first refresh comes one second after start; the 1 + 29 second waits then give
            // one refresh every 30 seconds.
            yield return new WaitForSecondsEnumerator(1);
            UpdateUI();

            yield return new WaitForSecondsEnumerator(29);
        }
    }

    private void UpdateUI()
    {
        if (premiumMembership.IsPremium())
        {
            accountType.color = premmiumTitleColor;
            accountTime.color = premmiumTimeColor;

            accountType.text = StringTableBase<StringTable>.Instance.GetString("premium_subtitle");

            // Lifetime premium shows the "forever" text and returns early, so no time-left value
            // is computed.
            if (premiumMembership.HasLifetimePremium())
            {
                accountTime.text = StringTableBase<StringTable>.Instance.GetString("forever_title");
                return;
            }

            var timeLeft = premiumMembership.GetTimeLeft();
            _timeLeftSB.Length = 0;

            // Days are rounded up, so 1.2 days left shows "2". Below one day the Hours component
            // is used and truncated, so 5h40m shows "5". Below one hour the Minutes component is
            // used, so 30 seconds left shows "0".
            if (timeLeft.TotalDays >= 1)
            {
                _timeLeftSB.AppendFormat(
                    "{0} {1}",
                    Math.Ceiling(timeLeft.TotalDays).ToString("F0", CultureInfo.InvariantCulture),
                    StringTableBase<StringTable>.Instance.GetString("days_short_key")
                );
            }
            else if (timeLeft.Hours >= 1)
            {
                _timeLeftSB.AppendFormat(
                    "{0} {1}",
                    timeLeft.Hours.ToString("F0", CultureInfo.InvariantCulture),
                    StringTableBase<StringTable>.Instance.GetString("hours_short_key")
                );
            }
            else
            {
                _timeLeftSB.AppendFormat(
                    "{0} {1}",
                    timeLeft.Minutes.ToString("F0", CultureInfo.InvariantCulture),
                    StringTableBase<StringTable>.Instance.GetString("minutes_short_key")
                );
            }

            accountTime.text = _timeLeftSB.ToString();
        }
        else
        {
            // A non-premium account always shows zero days.
            accountType.color = standartTitleColor;
            accountTime.color = standartTimeColor;

            accountType.text = StringTableBase<StringTable>.Instance.GetString("no_premium_title");
            accountTime.text = string.Format(
                "0 {0}",
                StringTableBase<StringTable>.Instance.GetString("days_short_key")
            );
        }
    }
}
