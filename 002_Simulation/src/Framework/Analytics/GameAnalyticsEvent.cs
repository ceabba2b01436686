/*
 * Queues analytics events in a static buffer. Each event is a copy of the shared SessionProperties
 * plus its own fields and a timestamp. The static constructor fills the session details from
 * PlayerPrefs and SystemInfo, then hooks updateSender and OnDestroy into a GameAnalyticsUpdater.
 * SendEvents runs every 15 seconds, on the first PostInit and on destroy; it serializes the whole
 * buffer to JSON, signs it with HMAC-SHA256 and posts it. Replies can shift the timestamp offset
 * or switch sending off for the rest of the process. Setters change SessionProperties, which
 * affects only events posted afterwards.
 */
using RoboCraft.MiniJSON;
using Svelto.Tasks;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace Framework.Analytics
{
  public static class GameAnalyticsEvent
  {
    #region Implementation
    /// <summary>
    /// Seconds between automatic flushes in updateSender.
    /// </summary>
    const float SEND_INTERVAL_SECS = 15f;

    /// <summary>
    /// Pending events, each a Dictionary&lt;string, object&gt;. SendEvents empties it before the
    /// request finishes, and handleSendEvents never adds anything back.
    /// </summary>
    static List<object> s_EventBuffer = new List<object>();
    static string s_SessionID = System.Guid.NewGuid().ToString();
    static System.DateTime s_Epoch = new System.DateTime(1970, 1, 1);
    /// <summary>
    /// Seconds added to the local Unix time so that timestamps follow the server clock. It is set
    /// from server_ts in handleSendEvents.
    /// </summary>
    static int s_ServerTimeOffset = 0;
    /// <summary>
    /// Reset on the first PostInit; OnDestroy measures the session length from it.
    /// </summary>
    static System.DateTime s_LocalSessionStartTime = System.DateTime.UtcNow;
    /// <summary>
    /// Makes the start event in PostInit go out only once.
    /// </summary>
    static bool s_EventSenderInitialized = false;
    /// <summary>
    /// Cleared when a reply reports a false event_id. After that, SendEvent queues nothing.
    /// </summary>
    static bool s_EnableEventSender = true;
    /// <summary>
    /// Starts at the full interval, so the first automatic flush comes about 15 seconds after the
    /// first update.
    /// </summary>
    static float s_TimeSinceLastSend = SEND_INTERVAL_SECS;
    /// <summary>
    /// Counts business events across runs; it is loaded from PlayerPrefs and saved back on each
    /// increment.
    /// </summary>
    static int s_PlayEventCount = 0;

    static Dictionary<string, object> SessionProperties = new Dictionary<string, object>();
    static UTF8Encoding encoding = new UTF8Encoding();

    static GameAnalyticsEvent()
    {
      // A persisted counter that goes up each time this class initializes. For example, a stored 4
      // becomes channel 5 for this session.
      int channel = PlayerPrefs.GetInt("channel", 0);
      PlayerPrefs.SetInt("channel", ++channel);
      s_PlayEventCount = PlayerPrefs.GetInt("PlayEventCount", 0);

      SessionProperties["session_id"] = s_SessionID;
      SessionProperties["channel"] = (uint)channel;
      SessionProperties["os_minor"] = "Mac";
      SessionProperties["os_details"] = GetOSDetails();
      SessionProperties["os_hardware"] = GetOSHardware();
      SessionProperties["os_major"] = "mac";
      SessionProperties[ObfuscatedStrings.GetString(1517081718)] = SystemInfo.deviceType.ToString();
      SessionProperties["platform_sdk_version"] = 2;

      // The key is set only when a non-empty level was stored earlier.
      string playerLevel = PlayerPrefs.GetString("PlayerLevel");
      if (playerLevel.Length > 0)
      {
        SessionProperties["player_level"] = playerLevel;
      }
      if (PlayerPrefs.GetInt("PlayedTutorial", 0) != 0)
      {
        SessionProperties["ab_test"] = ObfuscatedStrings.GetString(1517081667);
      }

      // Have we already initialised a GameAnalyticsUpdater (probably remembered across script recompiles)?
      GameAnalyticsUpdater updater = Object.FindObjectOfType<GameAnalyticsUpdater>();

      // If we still could not find an updater, instantiate one.
      if (updater == null)
      {
        // Created only when no updater exists yet, so one object drives the callbacks.
        GameObject updateObj = new GameObject("_GAMEANALYTICSUPDATER");
        updater = updateObj.AddComponent<GameAnalyticsUpdater>();
      }

      // Inject callbacks to be made on this container that runs in the application's update loop.
      updater.InjectUpdateCallback(GameAnalyticsEvent.updateSender, GameAnalyticsEvent.OnDestroy);
    }

    /// <summary>
    /// Setters overwrite SessionProperties entries. Events already queued keep the copies made when
    /// they were posted.
    /// </summary>
    public static void SetPlayerLevelCustomDimension(string level)
    {
      SessionProperties[ObfuscatedStrings.GetString(1517082621)] = level;
    }

    public static void SetPlayMenuButtonCustomDimension(string name)
    {
      // Writes under "player_level", the same key the constructor may fill from PlayerPrefs,
      // replacing that value.
      SessionProperties["player_level"] = name;
    }

    public static void SetPlayedTutorialCustomDimension()
    {
      SessionProperties["ab_test"] = ObfuscatedStrings.GetString(1517081667);
    }

    /// <summary>
    /// Shares the "ab_test" key with SetPlayedTutorialCustomDimension, so whichever is called last
    /// wins.
    /// </summary>
    public static void SetCustomDimensionPremiumABTest(string ret)
    {
      SessionProperties["ab_test"] = ret;
    }

    public static void SetCustomArea(string area)
    {
      SessionProperties[ObfuscatedStrings.GetString(1517081610)] = area;
    }

    /// <summary>
    /// userId and jobId are stored on every call. Only the first call queues the start event,
    /// resets the session start time and flushes at once.
    /// </summary>
    public static void PostInit(string jobId, string userId)
    {
      SessionProperties["buildbox"] = userId;
      SessionProperties["job_id"] = jobId;

      if (s_EventSenderInitialized)
        return;

      s_EventSenderInitialized = true;
      s_LocalSessionStartTime = System.DateTime.UtcNow;

      // Copied so that later SessionProperties changes do not alter this event.
      Dictionary<string, object> _params = new Dictionary<string, object>(SessionProperties);
      SendEvent(_params);
      SendEvents(ObfuscatedStrings.GetString(1517082595));
    }

    /// <summary>
    /// Runs through the updater's destroy callback. It adds the whole seconds since the session
    /// start (for example 90.7 becomes 90) and flushes right away.
    /// </summary>
    static void OnDestroy()
    {
      Dictionary<string, object> _params = new Dictionary<string, object>(SessionProperties);
      _params[ObfuscatedStrings.GetString(1517082582)] = ObfuscatedStrings.GetString(1517082565);
      _params[ObfuscatedStrings.GetString(1517082551)] = (int)(System.DateTime.UtcNow - s_LocalSessionStartTime).TotalSeconds;
      SendEvent(_params);
      SendEvents(ObfuscatedStrings.GetString(1517082532));
    }

    /// <summary>
    /// Joins the components with ':', so ("menu", "play") becomes "menu:play"; no components gives
    /// an empty string.
    /// </summary>
    public static void PostEvent(params string[] components)
    {
      StringBuilder b = new StringBuilder();

      for (int i = 0; i < components.Length; ++i)
      {
        b.Append(components[i]);

        if (i < components.Length - 1)
          b.Append(':');
      }

      Dictionary<string, object> _params = new Dictionary<string, object>(SessionProperties);
      _params[ObfuscatedStrings.GetString(1517082521)] = b.ToString();
      _params[ObfuscatedStrings.GetString(1517082582)] = ObfuscatedStrings.GetString(1517082504);

      SendEvent(_params);
    }

    /// <summary>
    /// Same joining as the overload above, with the numeric value added as an extra field.
    /// </summary>
    public static void PostEvent(float value, params string[] components)
    {
      StringBuilder b = new StringBuilder();

      for (int i = 0; i < components.Length; ++i)
      {
        b.Append(components[i]);

        if (i < components.Length - 1)
          b.Append(':');
      }

      Dictionary<string, object> _params = new Dictionary<string, object>(SessionProperties);
      _params[ObfuscatedStrings.GetString(1517082521)] = b.ToString();
      _params[ObfuscatedStrings.GetString(1517082493)] = value;
      _params[ObfuscatedStrings.GetString(1517082582)] = ObfuscatedStrings.GetString(1517082504);

      SendEvent(_params);
    }

    /// <summary>
    /// Increments and persists PlayEventCount before queuing. The count therefore advances even
    /// when sending has been switched off.
    /// </summary>
    public static void PostBusinessEvent(float value, string iapId, params string[] components)
    {
      StringBuilder b = new StringBuilder();

      for (int i = 0; i < components.Length; ++i)
      {
        b.Append(components[i]);

        if (i < components.Length - 1)
          b.Append(':');
      }

      Dictionary<string, object> _params = new Dictionary<string, object>(SessionProperties);
      _params[ObfuscatedStrings.GetString(1517082521)] = b.ToString();
      _params[ObfuscatedStrings.GetString(1517082582)] = ObfuscatedStrings.GetString(1517082481);
      _params[ObfuscatedStrings.GetString(1517082464)] = iapId;
      _params[ObfuscatedStrings.GetString(1517082455)] = value;
      _params["PlayEventCount"] = ++s_PlayEventCount;
      PlayerPrefs.SetInt("PlayEventCount", s_PlayEventCount);

      SendEvent(_params);
    }

    /// <summary>
    /// Stamps the event as it is queued, using local Unix seconds plus the server offset. When
    /// sending is disabled, the dictionary is left untouched and dropped.
    /// </summary>
    static void SendEvent(Dictionary<string, object> parameters)
    {
      if (!s_EnableEventSender)
        return;

      parameters[ObfuscatedStrings.GetString(1517082436)] = getServerTime() + s_ServerTimeOffset;
      s_EventBuffer.Add(parameters);
    }

    /// <summary>
    /// Called every frame by the updater. Once the countdown passes zero it resets to the full
    /// interval rather than carrying the overshoot, then flushes.
    /// </summary>
    static void updateSender()
    {
      s_TimeSinceLastSend -= Time.deltaTime;

      // Every SEND_INTERVAL_SECS (seconds) try to send the buffer to the cloud
      if (s_TimeSinceLastSend < 0.0f)
      {
        s_TimeSinceLastSend = SEND_INTERVAL_SECS;
        SendEvents(ObfuscatedStrings.GetString(1517082532));
      }
    }

    /// <summary>
    /// An empty buffer sends no request. eventName is placed into the formatted URL, so each
    /// caller's name reaches the endpoint.
    /// </summary>
    static void SendEvents(string eventName)
    {
      if (s_EventBuffer.Count == 0)
        return;

      string data = Json.Serialize(s_EventBuffer);
      // Cleared right after serializing, so events queued while this request is in flight go into
      // the next batch.
      s_EventBuffer.Clear();

      byte[] dataBytes = encoding.GetBytes(data);

      // The Authorization header is the HMAC of the exact JSON text. dataBytes is the UTF-8 form
      // of that same string, so the signature matches the body sent.
      string checksum = HashWithKey(data, ObfuscatedStrings.GetString(1517082420));

      Dictionary<string, string> headers = new Dictionary<string, string>();
      headers.Add("Authorization", checksum);
      headers.Add("Accept", "application/json");

      headers.Add("Content-Length", dataBytes.Length.ToString());

      string url = string.Format(ObfuscatedStrings.GetString(1517082352), ObfuscatedStrings.GetString(1517082334), ObfuscatedStrings.GetString(1517082297), ObfuscatedStrings.GetString(1517082290), eventName);
      WWW www = new WWW(url, dataBytes, headers);

      // The reply is handled in a coroutine on TaskRunner, so this call returns without waiting.
      TaskRunner.Instance.Run(handleSendEvents(www));
    }

    #region HashUtilities
    /// <summary>
    /// UTF-8 encodes both strings and returns the 32-byte HMAC-SHA256 as Base64, which is always 44
    /// characters.
    /// </summary>
    static string HashWithKey(string message, string key)
    {
      var encoding = new UTF8Encoding();
      byte[] keyByte = encoding.GetBytes(key);
      byte[] messageBytes = encoding.GetBytes(message);

      using (var hmacsha256 = new HMACSHA256(keyByte))
      {
        byte[] hashMessage = hmacsha256.ComputeHash(messageBytes);
        return System.Convert.ToBase64String(hashMessage);
      }
    }
    #endregion

    /// <summary>
    /// Waits for the request to finish. On error it logs the message, response headers and body,
    /// then stops without retrying.
    /// </summary>
    static IEnumerator handleSendEvents(WWW www)
    {
      // Yield until we get a result
      yield return new WWWEnumerator(www, -1f);

      if (!string.IsNullOrEmpty(www.error))
      {
        Utility.Console.LogError(string.Format("sending error: {0}", www.error), true);

        string responseHeadersJson = Json.Serialize(www.responseHeaders);
        Utility.Console.LogError(string.Format("outputHeaders: {0}, outputData: {1}", responseHeadersJson, www.text), true);

        yield break;
      }

      var responseData = (Dictionary<string, object>)Json.Deserialize(www.text);

      if (responseData.ContainsKey("server_ts"))
      {
        // The offset becomes server time minus local time. For example, server 1000 and local 990
        // give 10, added to every later timestamp.
        int serverTime = System.Convert.ToInt32(responseData["server_ts"]);
        s_ServerTimeOffset = serverTime - getServerTime();
      }

      if (responseData.ContainsKey("event_id"))
      {
        // A false value turns off all further queuing for the rest of the process.
        bool serverEnabled = System.Convert.ToBoolean(responseData["event_id"]);

        if (!serverEnabled)
        {
          s_EnableEventSender = false;
          Utility.Console.LogWarning("Failed receiving an event id from the cloud, disabling game analytics.");
        }
      }
    }

    /// <summary>
    /// Whole seconds since 1970-01-01 UTC, with the fraction truncated by the int cast.
    /// </summary>
    static int getServerTime()
    {
      double timestamp = (System.DateTime.UtcNow - s_Epoch).TotalSeconds;
      return (int)timestamp;
    }
    #endregion
    #region OperatingSystem
    static string GetOSDetails()
    {
      string details = SystemInfo.operatingSystem;

      // Takes the first run of dotted digits, so "Mac OS X 10.6.1" gives "10.6.1". With no digits
      // it returns "Mac".
      MatchCollection mc = Regex.Matches(details, @"\d+(\.\d+)*");

      if (mc.Count > 0)
      {
        string overallVersion = string.Format("{0}", mc[0]).ToLower();	//"10.6.1"
        overallVersion = LeopardOverwrite(overallVersion);

        return overallVersion;
      }

      return "Mac";
    }

    static string GetOSHardware()
    {
      string details = SystemInfo.operatingSystem;

      MatchCollection mc = Regex.Matches(details, @"\d+(\.\d+)*");	// version string i.e. "10.6.1"
      // Both a version and an architecture must be found, as in "10.6.1_x86_64". Otherwise it
      // returns "Mac_64".
      MatchCollection mcArch = Regex.Matches(details, @"i386|x86_64");	// architecture strings

      if (mc.Count > 0 && mcArch.Count > 0)
      {
        string overallVersion = string.Format("{0}", mc[0]).ToLower();	//"10.6.1"
        overallVersion = LeopardOverwrite(overallVersion);

        return string.Format("{0}_{1}", overallVersion, mcArch[0]).ToLower();
      }

      return "Mac_64";
    }

    /// <summary>
    /// Only the exact string "10.5" becomes "10.5.8"; every other version passes through unchanged.
    /// </summary>
    static string LeopardOverwrite(string os)
    {
      if (os.Equals("10.5"))
      {
        os = FastConcatUtility.FastConcat(os, ".8");
      }

      return os;
    }
    #endregion
  }
}
