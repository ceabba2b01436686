/*
 * Client-side account calls against a web service: checking a Steam session ticket, looking up and
 * registering a Steam user, email/password login, player-name availability, linking an email
 * account to Steam, and a migrate request. Each public entry point starts a coroutine on the
 * shared TaskRunner and returns at once, so results arrive only through the callbacks. Every
 * coroutine goes through WaitForWebService, which prefixes the configured server URL, sends a GET
 * or a JSON POST, and hands the finished WWW to a response handler. Most handlers follow one
 * pattern: read a status from a response header, let a wrapped JSON body override that status and
 * unwrap its payload, then choose a caller callback by status code. The one piece of shared state
 * is the RSA provider, whose key is loaded in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using System.Text;
using System.Security.Cryptography;

using UnityEngine;
using UnityEngine.Networking;
using RoboCraft.MiniJSON;
using System.Net;
using Svelto.Tasks;
using Steamworks;
using Utility;

public static class RoboAuthService
{	
	public const string AccountUnauthorisedError = "strErrorUnconfirmed";

	/// <summary>
	/// Shared by GetEncryptedLogin. Its key is imported in the static constructor, which runs
	/// before any member of the class is first used.
	/// </summary>
	private static readonly RSACryptoServiceProvider _rsaProvider = new RSACryptoServiceProvider();

	static RoboAuthService()
	{
		// Loads the key from an XML key string. If this throws, the type initializer fails, and
		// every later use of RoboAuthService throws TypeInitializationException.
		_rsaProvider.FromXmlString(ObfuscatedStrings.GetString(1517055546));
	}

    /// <summary>
    /// The outcome comes from OnValidateSteamResponse. success gets the unwrapped payload, fail is
    /// called for 403 or 404 with an error set, and wsFailure is called for other codes or a
    /// missing status header.
    /// </summary>
    public static void ValidateSteamUser(Action<Dictionary<string, object>> success,
								         Action fail,
								         Action<Exception> wsFailure)
	{
		TaskRunner.Instance.Run(ValidateSteamUserInternal(success, fail, wsFailure));
	}

    public static IEnumerator ValidateSteamUserInternal(Action<Dictionary<string, object>> success,
                                         Action fail,
                                         Action<Exception> wsFailure)
	{
		// Waits half a second before the ticket is requested. Registration and linking use the
		// same delay.
		yield return new WaitForSecondsEnumerator(0.5f);
		
		// Throws outside a Steam session. Inside this coroutine the exception leaves through the
		// TaskRunner, and none of the three callbacks is called.
		string ticketString = GetSteamTicketString();
		
		// Built once, so every generic failure path passes the same localized message to
		// wsFailure.
		Exception wsException = new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517055655)));
		Utility.Console.Log(ObfuscatedStrings.GetString(1517055614));
		
		// POSTs the ticket as a one-field JSON object. Yielding the inner enumerator makes this
		// coroutine wait until the request and its handler have finished.
		yield return WaitForWebService(ObfuscatedStrings.GetString(1517055576), new Dictionary<string, object>{{ObfuscatedStrings.GetString(1517055771), ticketString}}, (WWW response) => {
			OnValidateSteamResponse(success, fail, wsFailure, response, wsException);
		});
	}

    public static void FindSteamUser(Action<Dictionary<string, object>> success,
                                         Action<Dictionary<string, object>, bool> fail,
                                         Action<Exception> wsFailure)
    {
        // Unlike the ticket-based calls, this sends no body. The Steam ID is formatted into the
        // URL, and WaitForWebService issues a GET because postData is null.
        Exception wsException = new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517056318)));
        CSteamID steamID = SteamUser.GetSteamID();
        string myUrl = string.Format(ObfuscatedStrings.GetString(1517056285), steamID);
        TaskRunner.Instance.Run(WaitForWebService(myUrl, null, (WWW response) => {
            OnFindSteamUserResponse(success, fail, wsFailure, response, wsException);
        }));
    }
	
	public static void RegisterSteamUser(
		string playerName,
		Action<Dictionary<string, object>> success,
		Action<string> validationError,
		Action<Exception> wsError)
	{
		// The outcome comes from OnRegisterSteamResponse. Success requires 201 Created, and 403 or
		// 409 produce a user-facing text for validationError.
		TaskRunner.Instance.Run(RegisterSteamUserInternal(playerName, success, validationError, wsError));
	}

    public static void Authenticate(string email, 
                                    string password, 
                                    Action<Dictionary<string, object>> success, 
                                    Action<Exception> fail)
    {
        // The lambda returns the AuthenticateInternal enumerator, which performs the login and
        // maps its status codes to callbacks.
        TaskRunner.Instance.Run(() => { return AuthenticateInternal(email, password, success, fail); });
    }

    public static void IsPlayerNameAvailable(string playerName, Action<string, bool> available, Action unavailable)
    {
        // Issues a GET with the name formatted into the URL. The same name is passed on to the
        // handler so that available can report which name was checked.
        TaskRunner.Instance.Run(WaitForWebService(string.Format(ObfuscatedStrings.GetString(1517056259), playerName), null, (WWW www) => {
			OnIsPlayerAvailableResponse(playerName, available, unavailable, www);
		}));
    }

    public static void LinkToSteam(string email,
                                   string password,
                                   Action success,
                                   Action<Exception> fail)
	{
		// On success the caller gets a parameterless callback and no payload. Failures arrive as
		// exceptions whose message depends on the status code.
		TaskRunner.Instance.Run(LinkToSteamInternal(email, password, success, fail));
	}

    public static void Migrate(string email, string password, Action success = null)
    {
        // Defaults success to a no-op, so the response lambda can call it without a null check.
        success = success ?? (() => { });
        TaskRunner taskRunner = TaskRunner.Instance;
        string myURL = ObfuscatedStrings.GetString(1517056226);
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add(ObfuscatedStrings.GetString(1517091265), email);
        dictionary.Add(ObfuscatedStrings.GetString(1517056201), password);
        // The response itself is ignored: success runs once any reply arrives, whatever its
        // status. If the server URL is not configured, WaitForWebService ends early and success
        // never runs.
        taskRunner.Run(WaitForWebService(myURL, dictionary, (WWW _) => {
            success();
        }));
    }


	/// <summary>
	/// Calls response exactly once with the finished WWW, unless the base URL is missing. file is
	/// concatenated to the configured base URL with no separator added. With postData null the
	/// request is a GET; otherwise it is a POST with a JSON body and one extra header.
	/// </summary>
	public static IEnumerator WaitForWebService(string file, Dictionary<string, object> postData, Action<WWW> response)
	{
		string serverUrl;

		// Without a configured server URL the error is reported and the coroutine ends without
		// invoking response. The caller's callbacks are then never reached.
		if (!ConfigValues.TryGetValue<string>(ObfuscatedStrings.GetString(1517065983), out serverUrl))
		{
			ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517065856), null, null);
			yield break;
		}

		byte[] postBytes = null;
		Dictionary<string, string> headers = null;
		if (postData != null)
		{
			// Encoding.ASCII replaces each non-ASCII character with '?', so the body carries only
			// 7-bit text.
			postBytes = System.Text.Encoding.ASCII.GetBytes(Json.Serialize(postData));
			headers = new Dictionary<string, string>{{ObfuscatedStrings.GetString(1517065965), ObfuscatedStrings.GetString(1517065944)}};
		}

		// The WWW constructor starts the request. Yielding the waiter suspends until it completes,
		// and waiter.Current is the finished request passed to response.
		var waiter = new WWWEnumerator(postData == null ? new WWW(serverUrl + file) : new WWW(serverUrl + file, postBytes, headers), -1f);
		yield return waiter;
		response(waiter.Current);
	}

    /// <summary>
    /// Returns the Steam auth session ticket as lowercase hex with no separators, two characters
    /// per byte. For example, bytes 0A FF 10 give "0A-FF-10" from BitConverter, then "0AFF10" after
    /// Replace, then "0aff10".
    /// </summary>
    static string GetSteamTicketString()
    {
        // GetAuthSessionTicket writes into this 1024-byte buffer and reports through ticketLength
        // how many bytes it filled; only those bytes are converted.
        int bufferSize = 1024;
        byte[] ticketBuffer = new byte[bufferSize];
        uint ticketLength = 0;
		
        // Throws a localized exception outside a Steam session. All three callers call this from
        // inside a coroutine, so the exception stops the coroutine before any request is sent.
        if (!IAuthenticationState.GetInstance().IsSteamSession())
        {
        	throw new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517056182)));
        }

		Utility.Console.Log(ObfuscatedStrings.GetString(1517056150));
		SteamUser.GetAuthSessionTicket(ticketBuffer, bufferSize, out ticketLength);
		
        return BitConverter.ToString(ticketBuffer, 0, (int)ticketLength).Replace("-", string.Empty).ToLowerInvariant();
    }

    /// <summary>
    /// Extracts a status code from a header value with a regex. The whole match (group 0) must
    /// parse as an int, or Convert.ToInt32 throws. With no match the result is
    /// HttpStatusCode.Unused (306), which no handler here treats as success.
    /// </summary>
    static HttpStatusCode GetHttpStatusFromResponseHeaders(string headers)
    {
        Match statusMatch = Regex.Match(headers, ObfuscatedStrings.GetString(1517065783));
        if (statusMatch.Success)
        {
            int httpStatus = Convert.ToInt32(statusMatch.Groups[0].Value);
            return (HttpStatusCode)httpStatus;
        }
        return HttpStatusCode.Unused;
    }

    /// <summary>
    /// Decides between success, fail and wsFailure for the ticket validation reply. The prepared
    /// exception ex is the one passed to wsFailure.
    /// </summary>
    private static void OnValidateSteamResponse(Action<Dictionary<string, object>> success,
                                                Action fail,
                                                Action<Exception> wsFailure,
                                                WWW response,
                                                Exception ex)
    {
		// A reply with no status header skips all parsing and goes straight to wsFailure.
		if (response.responseHeaders.ContainsKey(ObfuscatedStrings.GetString(1517065765)))
		{
            HttpStatusCode responseCode = GetHttpStatusFromResponseHeaders(response.responseHeaders[ObfuscatedStrings.GetString(1517065765)]);

            Dictionary<string, object> data = null;
            // If the body is a JSON object holding both the code key and the payload key, the
            // body's code replaces the header status and data becomes the payload object. For
            // example, a reply with header 200, no error and a body code of 404 falls to the
            // default case below and calls wsFailure, not fail.
            if (response.bytes.Length > 0)
            {
                data = Json.Deserialize(Encoding.UTF8.GetString(response.bytes)) as Dictionary<string, object>;
                if (data != null && data.ContainsKey(ObfuscatedStrings.GetString(1517065754)) && data.ContainsKey(ObfuscatedStrings.GetString(1517065739)))
                {
                    responseCode = (HttpStatusCode)Convert.ToInt32(data[ObfuscatedStrings.GetString(1517065754)]);
                    data = data[ObfuscatedStrings.GetString(1517065739)] as Dictionary<string, object>;
                    if (data == null)
                    {
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055211) + responseCode, null, null);
                        wsFailure(ex);
                    }
                }
            }
            
            // With response.error set, only 403 and 404 call the parameterless fail. Every other
            // code, including the 306 fallback, calls wsFailure.
            if (response.error != null)
            {
                if (responseCode == HttpStatusCode.Forbidden)
                {
                    ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056119) + responseCode, null, null);
                    fail();
                }
                else if (responseCode == HttpStatusCode.NotFound)
                {
                    ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056119) + responseCode, null, null);
                    fail();
                }
				else
				{
                    ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056075) + responseCode, null, null);
					wsFailure(ex);
				}
			}
			else
			{
				// Without an error, only 200 counts as success. The default report appends the raw
				// header text rather than the parsed code.
				switch (responseCode)
				{
					case HttpStatusCode.OK:
						success(data);
						break;
					default:
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056075) + response.responseHeaders[ObfuscatedStrings.GetString(1517065765)], null, null);
						wsFailure(ex);
						break;
				}
			}
		}
		else
		{
            ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056008), null, null);
			wsFailure(ex);
		}
    }

    /// <summary>
    /// Uses the same header parsing and body unwrapping as OnValidateSteamResponse, but
    /// response.error is never consulted. The callback depends only on the possibly overridden
    /// status code.
    /// </summary>
    private static void OnFindSteamUserResponse(Action<Dictionary<string, object>> success,
                                                Action<Dictionary<string, object>, bool> fail,
                                                Action<Exception> wsFailure,
                                                WWW response,
                                                Exception ex)
    {
        if (response.responseHeaders.ContainsKey(ObfuscatedStrings.GetString(1517065765)))
        {
            HttpStatusCode responseCode = GetHttpStatusFromResponseHeaders(response.responseHeaders[ObfuscatedStrings.GetString(1517065765)]);

            Dictionary<string, object> data = null;
            if (response.bytes.Length > 0)
            {
                data = Json.Deserialize(Encoding.UTF8.GetString(response.bytes)) as Dictionary<string, object>;
                if (data != null && data.ContainsKey(ObfuscatedStrings.GetString(1517065754)) && data.ContainsKey(ObfuscatedStrings.GetString(1517065739)))
                {
                    responseCode = (HttpStatusCode)Convert.ToInt32(data[ObfuscatedStrings.GetString(1517065754)]);
                    data = data[ObfuscatedStrings.GetString(1517065739)] as Dictionary<string, object>;
                    if (data == null)
                    {
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055211) + responseCode, null, null);
                        wsFailure(ex);
                    }
                }
            }

            // A 200 passes the payload to success. A 203 requires a payload object that holds a
            // nested dictionary and a bool under the two keys read here, because both are indexed
            // and cast directly. Any other code goes to wsFailure.
            switch (responseCode)
            {
                case HttpStatusCode.OK:
                    success(data);
                    break;
                case HttpStatusCode.NonAuthoritativeInformation:
                    fail(data[ObfuscatedStrings.GetString(1517056969)] as Dictionary<string, object>, (bool)data[ObfuscatedStrings.GetString(1517056953)]);
                    break;
				default:
                    ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056939) + responseCode, null, null);
                    wsFailure(ex);
                    break;
            }
        }
        else
        {
            ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056877), null, null);
			wsFailure(ex);
        }
    }

	/// <summary>
	/// Same sequence as ValidateSteamUserInternal (delay, ticket, log, prepared exception), with
	/// the player name added to the POST body.
	/// </summary>
	private static IEnumerator RegisterSteamUserInternal(
		string playerName,
		Action<Dictionary<string, object>> success,
		Action<string> validationError,
		Action<Exception> wsError)
	{
        yield return new WaitForSecondsEnumerator(0.5f);

        string ticketString = GetSteamTicketString();
        Utility.Console.Log(ObfuscatedStrings.GetString(1517055749));
		Exception wsException = new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517055719)));
        // Uses the same ticket key as validation and linking, plus a second key for the requested
        // name.
        yield return WaitForWebService(ObfuscatedStrings.GetString(1517055681), new Dictionary<string, object>{{ObfuscatedStrings.GetString(1517055771), ticketString}, {ObfuscatedStrings.GetString(1517091008), playerName}},
        (WWW response) => OnRegisterSteamResponse(success, validationError, wsError, response, wsException));

	}

    /// <summary>
    /// Unlike the other handlers, success here is 201 Created, not 200.
    /// </summary>
    private static void OnRegisterSteamResponse(
            Action<Dictionary<string, object>> success,
            Action<string> validationError,
            Action<Exception> wsFailure,
            WWW response,
            Exception ex)
    {
		if (response.responseHeaders.ContainsKey(ObfuscatedStrings.GetString(1517065765)))
		{
            HttpStatusCode responseCode = GetHttpStatusFromResponseHeaders(response.responseHeaders[ObfuscatedStrings.GetString(1517065765)]);

            Dictionary<string, object> data = null;
            if (response.bytes.Length > 0)
            {
                data = Json.Deserialize(Encoding.UTF8.GetString(response.bytes)) as Dictionary<string, object>;
                if (data != null && data.ContainsKey(ObfuscatedStrings.GetString(1517065754)) && data.ContainsKey(ObfuscatedStrings.GetString(1517065739)))
                {
                    responseCode = (HttpStatusCode)Convert.ToInt32(data[ObfuscatedStrings.GetString(1517065754)]);
                    data = data[ObfuscatedStrings.GetString(1517065739)] as Dictionary<string, object>;
                    if (data == null)
                    {
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055211) + responseCode, null, null);
                        wsFailure(ex);
                    }
                }
            }
            
            if (response.error != null)
            {
                // If the unwrapped payload carries an error key, its value is looked up in the
                // string table and substituted into a template string. Otherwise the generic
                // registration failure text is used. The text is only passed on for 403 and 409.
                string errorDescription;
                if (data != null && data.ContainsKey(ObfuscatedStrings.GetString(1517042186)))
                {
                    errorDescription = StringTableBase<StringTable>.Instance.GetReplaceString(
                            ObfuscatedStrings.GetString(1517056819),
                            ObfuscatedStrings.GetString(1517063092),
                            StringTableBase<StringTable>.Instance.GetString(data[ObfuscatedStrings.GetString(1517042186)].ToString()));
                }
                else
                {
                    errorDescription = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517055719));
                }

                // 403 and 409 give validationError a readable description. Other error codes
                // report and go to wsFailure with the prepared exception.
                if (responseCode == HttpStatusCode.Forbidden)
                {
                    ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056785) + responseCode, null, null);
                    validationError(errorDescription);
                }
                else if (responseCode == HttpStatusCode.Conflict)
                {
                    ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056785) + responseCode, null, null);
                    validationError(errorDescription);
                }
				else
				{
                    ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055966) + responseCode, null, null);
                    wsFailure(ex);
				}
			}
			else
			{
				// Without an error, 201 calls success with the unwrapped payload, and 200 or any
				// other code goes to wsFailure.
				switch (responseCode)
				{
					case HttpStatusCode.Created:
                        success(data);
						break;
					
					default:
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055966) + responseCode, null, null);
						wsFailure(ex);
						break;
				}
			}
		}
		else
		{
            ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055909), null, null);
			wsFailure(ex);
		}
    }

    /// <summary>
    /// RSA-encrypts the UTF-8 bytes of the input with PKCS#1 v1.5 padding (fOAEP false) and
    /// Base64-encodes the ciphertext. The input must fit in one block, which is the key size in
    /// bytes minus 11. For example, with a 1024-bit key the limit is 117 bytes, and longer input
    /// throws CryptographicException.
    /// </summary>
    static string GetEncryptedLogin(string login)
    {
        return Convert.ToBase64String(_rsaProvider.Encrypt(Encoding.UTF8.GetBytes(login), false));  
    }

    /// <summary>
    /// Posts the email, the password encrypted by GetEncryptedLogin, and a third field set to true.
    /// The reply is handled in an inline lambda that follows the same header and body pattern as
    /// the other handlers.
    /// </summary>
    private static IEnumerator AuthenticateInternal(
        string email,
        string password,
        Action<Dictionary<string, object>> success,
        Action<Exception> wsFailure)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517055308));

        // Generic failure exception. The 404, 403 and 401 cases below build their own exceptions
        // instead.
        Exception ex = new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517055281)));
        Dictionary<string, object> data = new Dictionary<string, object>
        {
            { ObfuscatedStrings.GetString(1517091265), email },
            { ObfuscatedStrings.GetString(1517091248), GetEncryptedLogin(password) },
            { ObfuscatedStrings.GetString(1517055227), true }
        };

        yield return WaitForWebService(ObfuscatedStrings.GetString(1517055255), data, (WWW response) =>
        {
            if (response.responseHeaders.ContainsKey(ObfuscatedStrings.GetString(1517065765)))
            {
                HttpStatusCode responseCode = GetHttpStatusFromResponseHeaders(response.responseHeaders[ObfuscatedStrings.GetString(1517065765)]);

                Dictionary<string, object> responseData = null;
                if (response.bytes.Length > 0)
                {
                    responseData = Json.Deserialize(Encoding.UTF8.GetString(response.bytes)) as Dictionary<string, object>;
                    if (responseData != null && responseData.ContainsKey(ObfuscatedStrings.GetString(1517065754)) && responseData.ContainsKey(ObfuscatedStrings.GetString(1517065739)))
                    {
                        responseCode = (HttpStatusCode)Convert.ToInt32(responseData[ObfuscatedStrings.GetString(1517065754)]);
                        responseData = responseData[ObfuscatedStrings.GetString(1517065739)] as Dictionary<string, object>;
                        if (responseData == null)
                        {
                            ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055211) + responseCode, null, null);
                            wsFailure(ex);
                        }
                    }
                }

                // With an error set, 404 and 403 produce exceptions with localized text. For 401
                // the exception message is the looked-up string itself, with no string-table
                // translation. All other codes use ex.
                if (response.error != null)
                {
                    if (responseCode == HttpStatusCode.NotFound)
                    {
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055176) + responseCode, null, null);
                        wsFailure(new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517055121))));
                    }
                    else if (responseCode == HttpStatusCode.Forbidden)
                    {
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055095) + responseCode, null, null);
                        wsFailure(new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517055024))));
                    }
					else if (responseCode == HttpStatusCode.Unauthorized)
                    {
						ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517054997) + responseCode, null, null);
                        wsFailure(new Exception(ObfuscatedStrings.GetString(1517091437)));
					}
                    else
                    {
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055966) + responseCode, null, null);
                        wsFailure(ex);
                    }
                }
                else
                {
                    // Without an error, only 200 calls success with the unwrapped payload. Any
                    // other code reports and goes to wsFailure.
                    switch (responseCode)
                    {
                        case HttpStatusCode.OK:
						{
							success(responseData);
                            break;
						}
                        default:
                        {
                            ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055966) + responseCode, null, null);
                            wsFailure(ex);
                            break;
                        }
                    }
                }
            }
            else
            {
                ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055909), null, null);
                wsFailure(ex);
            }
        });
	}

    /// <summary>
    /// available(name, flag) is called only for a 200 with a non-empty body. A missing status
    /// header, an empty body or a non-200 code all call unavailable with no detail.
    /// </summary>
    private static void OnIsPlayerAvailableResponse(string name, Action<string, bool> available, Action unavailable, WWW response)
    {
        if (response.responseHeaders.ContainsKey(ObfuscatedStrings.GetString(1517065765)))
        {
            HttpStatusCode responseCode = GetHttpStatusFromResponseHeaders(response.responseHeaders[ObfuscatedStrings.GetString(1517065765)]);

            // An unwrapped body stays the whole parsed object, and the flag is then read from it
            // directly. A body that is not a JSON object leaves data null, which gives
            // available(name, false) for a 200.
            if (response.bytes.Length > 0)
            {

                Dictionary<string, object> data = Json.Deserialize(Encoding.UTF8.GetString(response.bytes)) as Dictionary<string, object>;

                if (data != null && data.ContainsKey(ObfuscatedStrings.GetString(1517065754)) && data.ContainsKey(ObfuscatedStrings.GetString(1517065739)))
                {
                    responseCode = (HttpStatusCode)Convert.ToInt32(data[ObfuscatedStrings.GetString(1517065754)]);
                    data = data[ObfuscatedStrings.GetString(1517065739)] as Dictionary<string, object>;
                    if (data == null)
                    {
						ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055211) + responseCode, null, null);
						unavailable();
                    }
                }

                if (responseCode == HttpStatusCode.OK)
                {
                    // When data is non-null, the flag key must be present and hold a bool, or the
                    // indexer or cast throws.
                    bool isAvailable = data == null ? false : (bool)data[ObfuscatedStrings.GetString(1517056953)];
                    available(name, isAvailable);
                }
                else
                {
                    unavailable();
                }
            }
            else
            {
                unavailable();
            }
        }
        else
        {
            unavailable();
        }
    }

    /// <summary>
    /// Sends the Steam ticket, email and password in one JSON body after the usual half-second
    /// delay. The reply is handled inline.
    /// </summary>
    private static IEnumerator LinkToSteamInternal(
                                  string email,
                                  string password,
                                  Action success,
                                  Action<Exception> wsFailure)
	{
        yield return new WaitForSecondsEnumerator(0.5f);

        string ticketString = GetSteamTicketString();

        Utility.Console.Log(ObfuscatedStrings.GetString(1517055848));

		// Shared fallback exception for every unlisted failure in the lambda below, including a
		// missing status header.
		Exception wsException = new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517055820)));
        Dictionary<string, object> data = new Dictionary<string, object>
        {
            { ObfuscatedStrings.GetString(1517055771), ticketString },
            { ObfuscatedStrings.GetString(1517091265), email },
            { ObfuscatedStrings.GetString(1517091248), password }
        };
		
        yield return WaitForWebService(ObfuscatedStrings.GetString(1517055793), data, (WWW response) => 
		{
			if (response.responseHeaders.ContainsKey(ObfuscatedStrings.GetString(1517065765)))
			{
                HttpStatusCode responseCode = GetHttpStatusFromResponseHeaders(response.responseHeaders[ObfuscatedStrings.GetString(1517065765)]);

                Dictionary<string, object> responseData = null;
                if (response.bytes.Length > 0)
                {
                    responseData = Json.Deserialize(Encoding.UTF8.GetString(response.bytes)) as Dictionary<string, object>;
                    if (responseData != null && responseData.ContainsKey(ObfuscatedStrings.GetString(1517065754)) && responseData.ContainsKey(ObfuscatedStrings.GetString(1517065739)))
                    {
                        responseCode = (HttpStatusCode)Convert.ToInt32(responseData[ObfuscatedStrings.GetString(1517065754)]);
                        responseData = responseData[ObfuscatedStrings.GetString(1517065739)] as Dictionary<string, object>;
                        if (responseData == null)
                        {
                        	ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517055211) + responseCode, null, null);
                        	wsFailure(wsException);
                        }
                    }
                }
                
                // With an error set, 403 reuses the localized text of the 403 login case, and 409
                // has its own message. Every other code uses wsException.
                if (response.error != null)
				{
                    if (responseCode == HttpStatusCode.Forbidden)
                    {
						ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056751) + responseCode, null, null);
                        wsFailure(new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517055024))));
                    }
					else if (responseCode == HttpStatusCode.Conflict)
                    {
						ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056686) + responseCode, null, null);
                        wsFailure(new Exception(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517056631))));
					}
					else
					{
                        ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056594) + responseCode, null, null);
						wsFailure(wsException);
					}
				}
				else
				{
					// Without an error, both 200 and 400 call success. Every other code reports
					// the code and goes to wsFailure.
					switch (responseCode)
					{
						case HttpStatusCode.OK:
						{
							success();
							break;
						}
                        case HttpStatusCode.BadRequest:
                        {
                            success();
                            break;
                        }              
						default:
						{
                            ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056594) + responseCode, null, null);
							wsFailure(wsException);
							break;
						}
					}
				}
			}
			else
			{
                // Without a status header, the reply body is never read and the generic linking
                // exception is passed to wsFailure.
                ErrorReporter.Report(ObfuscatedStrings.GetString(1517091462), ObfuscatedStrings.GetString(1517056541), null, null);
				wsFailure(wsException);
			}
		});
	}

}
