/*
 * Each Site owns one HttpClient aimed at the local test server and shares its CookieContainer with
 * it, so sign-in and comment cookies last across calls on the same instance only. Every response
 * passes through Read, which stores the final Url and Html. Post parses that stored Html, so a Get
 * or Post must come first.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

// A browser for the tests: keeps cookies, follows redirects and posts a page's form back.
public class Site
{
	/// <summary>
	/// Public so tests can inspect cookies such as the remembered commenter.
	/// </summary>
	public readonly CookieContainer Cookies = new CookieContainer();
	readonly HttpClient http;
	public string Url;
	public string Html;

	public Site()
	{
		http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
		http.BaseAddress = new Uri("http://127.0.0.1:8080/");
	}

	public string Get(string url, string referer = null)
	{
		HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
		// A relative referer is resolved against the base address.
		if (referer != null) request.Headers.Referrer = new Uri(http.BaseAddress, referer);
		return Read(http.SendAsync(request).Result);
	}

	// Posts the form of the page last read with its current values, changed by name/value pairs;
	// a null value leaves the field out (an unticked check box).
	public string Post(params string[] changes)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(Html, @"<input[^>]*>"))
		{
			string type = Attr(m.Value, "type");
			// Hidden, text and password inputs send their value, or an empty string when there is
			// none. A box counts as ticked when its tag contains checked, and it then sends on.
			// Submit inputs are never collected.
			if (type == "hidden" || type == "text" || type == "password" || (type == "checkbox" && m.Value.Contains("checked")))
				fields[Attr(m.Value, "name")] = type == "checkbox" ? "on" : Attr(m.Value, "value") ?? "";
		}
		foreach (Match m in Regex.Matches(Html, @"<textarea[^>]*name=""([^""]*)""[^>]*>([^<]*)</textarea>"))
			fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value).Trim();
		foreach (Match m in Regex.Matches(Html, @"<select[^>]*name=""([^""]*)""[^>]*>(.*?)</select>", RegexOptions.Singleline))
		{
			// Uses the selected option, else the first option, as a browser would. A select with
			// no option value sends nothing; the pattern expects selected before value.
			Match option = Regex.Match(m.Groups[2].Value, @"<option selected=""selected"" value=""([^""]*)""");
			if (!option.Success) option = Regex.Match(m.Groups[2].Value, @"<option[^>]*value=""([^""]*)""");
			if (option.Success) fields[m.Groups[1].Value] = option.Groups[1].Value;
		}
		// Changes come as name/value pairs applied after parsing, so they override or remove
		// parsed fields.
		for (int i = 0; i < changes.Length; i += 2)
			if (changes[i + 1] == null) fields.Remove(changes[i]);
			else fields[changes[i]] = changes[i + 1];
		// The action is HTML-decoded (for example &amp;) and resolved against the current page's
		// Url, not the base address.
		string action = WebUtility.HtmlDecode(Regex.Match(Html, @"<form[^>]*action=""([^""]*)""").Groups[1].Value);
		return Read(http.PostAsync(new Uri(new Uri(Url), action), new FormUrlEncodedContent(fields)).Result);
	}

	public string SignIn(string password)
	{
		Get("admin/list.aspx");
		return Post("tbUserName", "admin", "tbPassWord", password, "btnLogin", "Sign in");
	}

	string Read(HttpResponseMessage response)
	{
		// Redirects are followed automatically, so RequestMessage is the last request made and Url
		// is the landing page.
		Url = response.RequestMessage.RequestUri.ToString();
		Html = response.Content.ReadAsStringAsync().Result;
		return Html;
	}

	static string Attr(string tag, string name)
	{
		// The leading \b keeps name from matching inside username=. A missing attribute gives
		// null, which Post turns into an empty value.
		Match m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
		return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
	}
}
