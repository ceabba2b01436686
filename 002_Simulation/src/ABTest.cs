/*
 * Assigns the player to a test group: a hash of the first active network adapter's address picks
 * group 1 to 4. New users store it in PlayerPrefs, returning users read it back, and a value in
 * the save file overrides both.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;

public static class ABTest
{
    private static int _abGroup = -1;

    private static readonly string[] _abGroups = new[] { "a", "b", "c", "d", "e" };

    public static string AbGroupName
    {
        get { return null; }
    }

    public static int AbGroup
    {
        get
        {
            if (_abGroup == -1)
                _abGroup = (int)(Math.Abs(macMumur) % (_abGroups.Length - 1)) + 1;

            return _abGroup;
        }
    }

    public static void SetIsNewUser(bool isNewUser)
    {
        if (isNewUser)
        {
            _abGroup = AbGroup;
            PlayerPrefs.SetInt("abTestGroup", _abGroup);
        }
        else
            _abGroup = PlayerPrefs.GetInt("abTestGroup");

        Utility.Console.Log("AB Group = " + _abGroup);

        if (SaveFileChecker.SaveFileExists())
        {
            var tempHack = string.Empty;
            SaveFileChecker.GetValue("_abGroup", out tempHack);
            if (tempHack != null)
                _abGroup = Convert.ToInt32(tempHack);

            Utility.Console.Log("Hacked group = " + _abGroup);
        }
    }

    private static uint macMumur
    {
        get
        {
            foreach (var inf in NetworkInterface.GetAllNetworkInterfaces().Where(inf => inf.OperationalStatus == OperationalStatus.Up))
            {
                var mac = inf.GetPhysicalAddress().GetAddressBytes();
                // Only the first interface that is up is hashed; with none the hash is 0, which
                // gives group 1.
                return Murmur3.MurmurHash3_x86_32(mac, (uint)mac.Length, 8938176u);
            }
            return 0;
        }
    }
}
