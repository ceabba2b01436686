using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

internal sealed class DeviceIdentity
{
    public static string ConfigValue1;
    public static string ConfigValue2;
    public static string ConfigValue3;
    public static string ConfigValue4;
    public static string ConfigValue5;
    public static string ConfigValue6;
    public static string ConfigValue7;
    public static string ConfigValue8;
    public static string ConfigValue9;
    public static string ConfigValue10;
    public static string ConfigValue11;
    public static string ConfigValue12;
    public static string ConfigValue13;
    public static string ConfigValue14;
    public static string ConfigValue15;
    private static string uuid;

    private string deviceId = uuid;
    private string key1 = ObfuscatedStrings.GetString(1517082912);
    private string key2 = ObfuscatedStrings.GetString(1517082879);
    private string key3 = ObfuscatedStrings.GetString(1517082830);
    private string key4 = ObfuscatedStrings.GetString(1517082504);

    static DeviceIdentity()
    {
        ConfigValue1 = ObfuscatedStrings.GetString(1517082795);
        ConfigValue2 = ObfuscatedStrings.GetString(1517082774);
        ConfigValue3 = ObfuscatedStrings.GetString(1517082752);
        ConfigValue4 = ObfuscatedStrings.GetString(1517082729);
        ConfigValue5 = ObfuscatedStrings.GetString(1517082708);
        ConfigValue6 = ObfuscatedStrings.GetString(1517082695);
        ConfigValue7 = ObfuscatedStrings.GetString(1517082674);
        ConfigValue8 = ObfuscatedStrings.GetString(1517082649);
        ConfigValue9 = ObfuscatedStrings.GetString(1517083641);
        ConfigValue10 = ObfuscatedStrings.GetString(1517083596);
        ConfigValue11 = ObfuscatedStrings.GetString(1517083571);
        ConfigValue12 = ObfuscatedStrings.GetString(1517083538);
        ConfigValue13 = ObfuscatedStrings.GetString(1517083518);
        ConfigValue14 = ObfuscatedStrings.GetString(1517083493);
        ConfigValue15 = ObfuscatedStrings.GetString(1517083475);

        string d;
        try {
            System.Net.NetworkInformation.NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            var stringBuilder = string.Empty;
            List<string> allMac = new List<string>();
            foreach (System.Net.NetworkInformation.NetworkInterface ni in interfaces)
            {
                System.Net.NetworkInformation.PhysicalAddress MACFour = ni.GetPhysicalAddress();
                if(MACFour.ToString() != string.Empty)
                {
                    allMac.Add(MACFour.ToString());
                }
            }
            allMac.Sort();
            string aggregated = string.Empty;
            foreach(string s in allMac)
            {
                aggregated += s;
            }
            byte[] toBytes = Encoding.UTF8.GetBytes(aggregated);
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            stringBuilder = BitConverter.ToString(sha1.ComputeHash(toBytes))
                            .Replace(ObfuscatedStrings.GetString(1517071801), string.Empty);
            d = stringBuilder;
        }
        catch {
                d = string.Empty;
        }
        uuid = d;
    }

    public void SendMessage(string token)
    {
        object[] param = new object[2];
        param[0] = this;
        param[1] = token;
        ManifestStreams.GetContext().hgt(ManifestStreams.GetManifestStream(), string.Empty, param);
    }
}
