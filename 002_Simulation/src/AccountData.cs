using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed class AccountData
{
    public readonly Dictionary<string, Hashtable> properties;

    public AccountData(Dictionary<string, Hashtable> properties)
    {
        this.properties = properties;
    }
}
