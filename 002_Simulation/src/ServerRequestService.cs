/*
 * Sends a JSON POST to a configured server endpoint on a Svelto task routine. The reply becomes
 * either a success callback with a body string and a header value, or a failure callback with an
 * exception. RequestAsync builds the request fields and starts the routine, SendRequest makes the
 * WWW call, and HandleResponse checks the reply step by step. Any reply that cannot be read ends
 * in one shared generic exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using RoboCraft.MiniJSON;
using Steamworks;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ServerRequestService {
 public ServerRequestService()
 {
 }

 public ITaskRoutine RequestAsync(string requestName, bool flag, ulong ownerId, string firstValue, string secondValue, Action<string, string> onSuccess, Action<Exception> onFailure)
 {
  // Created once and reused for every failure that carries no server-supplied message.
  Exception fallbackError = new Exception(ObfuscatedStrings.GetString(1517042408));
  // A null AB group name is sent as an empty string, so the field is always present.
  Dictionary<string, object> requestData = new Dictionary<string, object> { { ObfuscatedStrings.GetString(1517091265), requestName }, { ObfuscatedStrings.GetString(1517042370), flag }, { ObfuscatedStrings.GetString(1517042358), firstValue }, { ObfuscatedStrings.GetString(1517042340), secondValue }, { ObfuscatedStrings.GetString(1517042325), (ABTest.AbGroupName != null) ? ABTest.AbGroupName : string.Empty }, { ObfuscatedStrings.GetString(1517042309), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042292)) } };
  if (IAuthenticationState.GetInstance().IsSteamSession()) {
   // The Steam ID field is added only for Steam sessions.
   requestData[ObfuscatedStrings.GetString(1517042274)] = SteamUser.GetSteamID().m_SteamID;
  }
  ITaskRoutine result = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumeratorProvider(() => this.SendRequest(ObfuscatedStrings.GetString(1517042475), requestData, delegate(WWW response) {
   ServerRequestService.HandleResponse(onSuccess, onFailure, response, fallbackError);
  }
  ));
  // Started before being returned, so the caller gets a handle to a request already in flight.
  result.Start(null, null);
  return result;
 }

 public IEnumerator<WWWEnumerator> SendRequest(string endpoint, Dictionary<string, object> postData, Action<WWW> onComplete)
 {
  string baseUrl;
  if (!ConfigValues.TryGetValue(ObfuscatedStrings.GetString(1517076715), out baseUrl)) {
   ErrorReporter.Report(ObfuscatedStrings.GetString(1517042455), ObfuscatedStrings.GetString(1517042435), (string) null, (Dictionary<string, string>) null);
   // Without a base URL the routine ends here and onComplete is never called, so neither onSuccess
   // nor onFailure fires.
   yield break;
  }
  WWW www;
  if (postData != null) {
   // With post data, the JSON goes in the request body with one extra header. Without post data, a
   // plain GET to the same URL is made.
   byte[] bodyBytes = Encoding.ASCII.GetBytes(Json.Serialize(postData));
   Dictionary<string, string> headers = new Dictionary<string, string>();
   headers.Add(ObfuscatedStrings.GetString(1517065965), ObfuscatedStrings.GetString(1517065944));
   www = new WWW(baseUrl + endpoint, bodyBytes, headers);
  } else {
   www = new WWW(baseUrl + endpoint);
  }
  yield return new WWWEnumerator(www, -1f);
  // Runs once the WWWEnumerator finishes, whatever the outcome.
  onComplete(www);
 }

 private static void HandleResponse(Action<string, string> onSuccess, Action<Exception> onFailure, WWW www, Exception fallbackError)
 {
  // Checks run in this order: a required header, a non-empty body, a JSON object, then a readable
  // status. Each failing check reports and passes fallbackError to onFailure.
  if (!www.responseHeaders.ContainsKey(ObfuscatedStrings.GetString(1517065765))) {
   ErrorReporter.Report(ObfuscatedStrings.GetString(1517042455), ObfuscatedStrings.GetString(1517043111), (string) null, (Dictionary<string, string>) null);
   onFailure(fallbackError);
   return;
  }
  if (www.bytes.Length <= 0) {
   ErrorReporter.Report(ObfuscatedStrings.GetString(1517042455), ObfuscatedStrings.GetString(1517043158), (string) null, (Dictionary<string, string>) null);
   onFailure(fallbackError);
   return;
  }
  Dictionary<string, object> response = Json.Deserialize(Encoding.UTF8.GetString(www.bytes)) as Dictionary<string, object>;
  if (response == null) {
   ErrorReporter.Report(ObfuscatedStrings.GetString(1517042455), string.Format(ObfuscatedStrings.GetString(1517042256), www.responseHeaders[ObfuscatedStrings.GetString(1517065765)]), (string) null, (Dictionary<string, string>) null);
   onFailure(fallbackError);
   return;
  }
  HttpStatusCode status = HttpStatusCode.Unused;
  try {
   // A status field in the JSON wins; without one, the status is parsed from a response header.
   // Any conversion error is caught and treated as a failure.
   status = (response.ContainsKey(ObfuscatedStrings.GetString(1517065754))) ? ((HttpStatusCode) Convert.ToInt32(response[ObfuscatedStrings.GetString(1517065754)])) : ParseStatusCode(www.responseHeaders[ObfuscatedStrings.GetString(1517065765)]);
  } catch (Exception exception) {
   ErrorReporter.aiwo(exception);
   onFailure(fallbackError);
   return;
  }
  // If the reply nests a dictionary under this field, that dictionary is the payload; otherwise
  // the top-level object is.
  Dictionary<string, object> payload = response.ContainsKey(ObfuscatedStrings.GetString(1517065739)) ? response[ObfuscatedStrings.GetString(1517065739)] as Dictionary<string, object> : null;
  if (payload == null) {
   payload = response;
  }
  if (status == HttpStatusCode.OK) {
   // On OK, the body field must exist and be a string, and the named response header must be
   // present, or the indexer or cast throws.
   string body = (string) payload[ObfuscatedStrings.GetString(1517042215)];
   onSuccess(body, www.responseHeaders[ObfuscatedStrings.GetString(1517042203)]);
   return;
  }
  string message = string.Empty;
  // Without the message key the message stays empty, and onFailure then gets an exception with an
  // empty message.
  if (payload.ContainsKey(ObfuscatedStrings.GetString(1517042186))) {
   message = StringTableBase<StringTable>.Instance.GetString((string) payload[ObfuscatedStrings.GetString(1517042186)]);
  }
  ErrorReporter.Report(ObfuscatedStrings.GetString(1517042455), string.Format(ObfuscatedStrings.GetString(1517043198), status, message), (string) null, (Dictionary<string, string>) null);
  onFailure(new Exception(message));
 }

 private static HttpStatusCode ParseStatusCode(string header)
 {
  Match match = Regex.Match(header, ObfuscatedStrings.GetString(1517065783));
  if (!match.Success) {
   return HttpStatusCode.Unused;
  }
  // Group 0 is the whole match. A non-numeric match makes Convert.ToInt32 throw, and the caller's
  // try block catches it.
  int code = Convert.ToInt32(match.Groups[0].Value);
  return (HttpStatusCode) code;
 }
}
