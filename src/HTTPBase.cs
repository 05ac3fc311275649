using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using UnityEngine;

/// <summary>
/// The HTTP layer under the messages: the cookie sent with every request, and file up- and
/// downloads that run on a worker thread and report back on the main loop.
/// </summary>
public class HTTPBase {

	private static readonly SortedDictionary<string, string> cookieVals = new SortedDictionary<string, string>();
	private static string cookie = "";
	private static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(30) };

	/// <summary>The session cookie the server gave at login.</summary>
	public static void SetCookie(string value) { cookie = value ?? ""; }

	/// <summary>One named value sent in the cookie with every request.</summary>
	public static void SetCookieVal(string key, string value) { cookieVals[key] = value ?? ""; }

	/// <summary>The Cookie header: the session cookie, then the named values.</summary>
	public static string CookieHeader() {
		List<string> parts = new List<string>();
		if (cookie.Length > 0) parts.Add(cookie);
		foreach (KeyValuePair<string, string> kv in cookieVals) parts.Add(kv.Key + "=" + Uri.EscapeDataString(kv.Value));
		return string.Join("; ", parts.ToArray());
	}

	public static void LogoutGC() { cookieVals.Clear(); cookie = ""; }

	/// <summary>
	/// Downloads url into savePath on a worker thread; the result goes into data (www text or
	/// error) and callback runs on the main loop.
	/// </summary>
	public static void DownloadFileThread(string url, string savePath, DownCallBack callback, DownLoadData data) {
		new Thread(() => {
			try {
				using (HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Get, url)) {
					req.Headers.TryAddWithoutValidation("Cookie", CookieHeader());
					using (HttpResponseMessage res = client.Send(req)) {
						byte[] body = res.Content.ReadAsByteArrayAsync().Result;
						if (!res.IsSuccessStatusCode) data.error = (int)res.StatusCode + " " + res.ReasonPhrase;
						else {
							Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(savePath)));
							File.WriteAllBytes(savePath, body);
						}
					}
				}
			} catch (Exception e) {
				data.error = e.GetBaseException().Message;
			}
			EngineLoop.NextFrame(() => callback(data));
		}) { IsBackground = true }.Start();
	}

	/// <summary>
	/// Uploads the file at srcPath as the form field fieldName, with the message's fields beside
	/// it; the reply is handled like any message's reply.
	/// </summary>
	public static void UploadFileThread(string url, string fieldName, string srcPath, string contentType, JSONObject jo) {
		new Thread(() => {
			string text = null;
			try {
				using (MultipartFormDataContent form = new MultipartFormDataContent()) {
					ByteArrayContent file = new ByteArrayContent(File.ReadAllBytes(srcPath));
					file.Headers.TryAddWithoutValidation("Content-Type", contentType);
					form.Add(file, fieldName, Path.GetFileName(srcPath));
					form.Add(new StringContent(jo.SendDataJosn), "d");
					using (HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, url) { Content = form }) {
						req.Headers.TryAddWithoutValidation("Cookie", CookieHeader());
						using (HttpResponseMessage res = client.Send(req)) text = res.Content.ReadAsStringAsync().Result;
					}
				}
			} catch (Exception e) {
				Debug.LogWarning("[HTTPBase.UploadFileThread] " + e.GetBaseException().Message);
			}
			EngineLoop.NextFrame(() => HTTPClientManager.i.Deliver(jo, text));
		}) { IsBackground = true }.Start();
	}

} // HTTPBase
