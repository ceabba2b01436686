/*
 * Static social state shared across handlers, including the clan member cache that join events
 * update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class SocialCache
{
    /// <summary>
    /// Keyed by member name. This and the other uninitialised fields are null until assigned.
    /// </summary>
    internal static Dictionary<string, ClanMemberEntry> clanCache;

    internal static ClanMemberEntry[] clanArray;

    internal static Dictionary<string, ResultEntry> resultCache;

    internal static List<Friend> friends = null;

    internal static Dictionary<string, object> parameters = null;

    internal static SquadRoster squadRoster = new SquadRoster();

    internal static NamedPosition namedPosition = null;

    internal static SocialServiceLayer.ClanInfo clanInfo = null;

    internal static SocialServiceLayer.ClanInfo pendingClanInfo = null;

    internal static float? lastUpdateTime = null;

    internal static float? clanRating = null;

    /// <summary>
    /// Both icon caches look keys up ignoring case.
    /// </summary>
    internal static Dictionary<string, Texture2D> iconCache = new Dictionary<string, Texture2D>(StringComparer.OrdinalIgnoreCase);

    internal static Dictionary<string, Texture2D> pendingIconCache = new Dictionary<string, Texture2D>(StringComparer.OrdinalIgnoreCase);

    internal static ClanLogoAnswer activeCallback = null;

    internal static ClanLogoAnswer queuedCallback = null;
}
