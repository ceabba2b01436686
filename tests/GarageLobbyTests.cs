using System;
using System.Collections.Generic;
using System.Reflection;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using UnityEngine;
using Xunit;

public class GarageLobbyTests
{
    static T Find<T>() where T : Component
    {
        return GameObject.Find("EditorContext").GetComponentInChildren<T>(true);
    }

    [Fact]
    public void ThePremiumIndicatorShowsTheServedTimeLeft()
    {
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.GetPremiumTimespan, 0, new Dictionary<byte, object> { { 1, TimeSpan.FromDays(3).TotalSeconds } }, null);
        string shown = null;
        try
        {
            TestHost.RunGarage(10, () => (shown = Find<PremiumAccountIndicator>().accountTime.text).StartsWith("3 "));
        }
        finally
        {
            typeof(bnz).GetField("_cachedStatus", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
        Assert.Equal("3 " + StringTableBase<StringTable>.Instance.GetString("days_short_key"), shown);
    }

    [Fact]
    public void TheBrawlButtonsDetailsOpenWithTheServedNameAndDescription()
    {
        var brawl = new Hashtable { { ObfuscatedStrings.GetString(1517058964), false }, { ObfuscatedStrings.GetString(1517058955), 1 }, { ObfuscatedStrings.GetString(1517058926), 1 } };
        var details = new Hashtable
        {
            { ObfuscatedStrings.GetString(1517058192), "Normal" }, { ObfuscatedStrings.GetString(1517058120), 0 }, { ObfuscatedStrings.GetString(1517058109), 2000 },
            { ObfuscatedStrings.GetString(1517058098), 1f }, { ObfuscatedStrings.GetString(1517058063), 0 },
            { ObfuscatedStrings.GetString(1517059041), "brawl_name" }, { ObfuscatedStrings.GetString(1517059023), "brawl_desc" }
        };
        GameServerStandIn.RegisterResponse(134, 0, new Dictionary<byte, object> { { 152, brawl }, { 153, details } }, null);
        UILabel[] labels = null;
        TestHost.RunGarage(10,
            () =>
            {
                UIWidget detailsButton = Find<BrawlButton>().detailsButton;
                if (!detailsButton.gameObject.activeSelf)
                    return false;
                detailsButton.GetComponent<UIButton>().OnClick();
                return true;
            },
            () =>
            {
                BrawlDetailsView view = Find<BrawlDetailsView>();
                labels = view.GetComponentsInChildren<UILabel>();
                return view.gameObject.activeSelf;
            });
        Assert.Equal(new[] { "brawl_name", "brawl_desc" }, Array.ConvertAll(labels, label => label.text));
    }
}
