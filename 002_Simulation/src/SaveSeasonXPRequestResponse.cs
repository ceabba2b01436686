/*
 * Maps user ids to season experience points. It is built empty, from one user and value, or from a
 * Photon Hashtable with user-id keys and int values.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;
using UnityEngine;

public class SaveSeasonXPRequestResponse
{
    public SaveSeasonXPRequestResponse()
    {
        UserSeasonXPs = new Dictionary<string, int>();
    }
    public SaveSeasonXPRequestResponse(string userId, int seasonXP)
    {
        UserSeasonXPs = new Dictionary<string, int>();
        UserSeasonXPs.Add(userId, seasonXP);
    }
    public SaveSeasonXPRequestResponse(Hashtable userSeasonXPs)
    {
        UserSeasonXPs = new Dictionary<string, int>();
        IEnumerator<System.Collections.DictionaryEntry> xps = userSeasonXPs.GetEnumerator();
        while(xps.MoveNext())
        {
            string userId = xps.Current.Key as string;
            // A key that is not a string becomes null through as, and Add then throws; a value
            // that is not a boxed int makes the cast throw.
            int seasonXP = (int)xps.Current.Value;

            UserSeasonXPs.Add(userId, seasonXP);
        }
    }

    public Dictionary<string, int> UserSeasonXPs;
}
