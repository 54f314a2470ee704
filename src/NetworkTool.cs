/*
 * Sends each request from one shared HttpClient and awaits it off the main thread; Send then
 * queues Deal or fail through Loom, so the callbacks run in Loom's Update on the main thread.
 * Loom.Initialize must have run, as GameManager.Init does, or queued answers are never delivered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// HTTP to the game server. The answer is read as Response&lt;T&gt; and handed on on the main thread:
/// code 0 gives success, another code gives fail and the server's message as a toast, and no answer
/// gives fail with the error.
/// </summary>
public class NetworkTool : MonoBaseMgr<NetworkTool>
{
    static readonly HttpClient client = new HttpClient();

    public void GET<T>(string url, Dictionary<string, object> query, Action<string, T> success, Action<string> fail)
    {
        Send(new HttpRequestMessage(HttpMethod.Get, FullUrl(url, query)), success, fail);
    }

    public void POST<T>(string url, Dictionary<string, object> form, Action<string, T> success, Action<string> fail)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FullUrl(url, null));
        // A null form sends an empty body; each value becomes text through Convert.ToString, so 3
        // gives "3" and null gives an empty string.
        request.Content = new FormUrlEncodedContent((form ?? new Dictionary<string, object>())
            .Select(pair => new KeyValuePair<string, string>(pair.Key, Convert.ToString(pair.Value))));
        Send(request, success, fail);
    }

    public void PostBodyJson<T>(string url, Dictionary<string, object> query, string json, Action<string, T> success, Action<string> fail)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FullUrl(url, query));
        request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        Send(request, success, fail);
    }

    string FullUrl(string url, Dictionary<string, object> query)
    {
        string full = ConfigConstant.Instance.ServerUrl + url;
        if (query != null && query.Count > 0)
        {
            // Values are escaped and keys are not: a key q with value "a b" gives ?q=a%20b.
            full += "?" + string.Join("&", query.Select(pair => pair.Key + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value))));
        }
        return full;
    }

    async void Send<T>(HttpRequestMessage request, Action<string, T> success, Action<string> fail)
    {
        string text;
        try
        {
            // A non-success HTTP status raises no exception here; its body goes on to Deal like
            // any other reply.
            HttpResponseMessage response = await client.SendAsync(request);
            text = await response.Content.ReadAsStringAsync();
        }
        catch (Exception e)
        {
            Loom.QueueOnMainThread((object a) => fail(e.Message), null);
            return;
        }
        Loom.QueueOnMainThread((object a) => Deal(text, success, fail), null);
    }

    void Deal<T>(string text, Action<string, T> success, Action<string> fail)
    {
        Response<T> response;
        try
        {
            // A body that is not JSON of this shape, such as an HTML error page, goes to fail as
            // raw text.
            response = JsonMapper.ToObject<Response<T>>(text);
        }
        catch (Exception)
        {
            fail(text);
            return;
        }
        if (response.code == 0)
        {
            success(text, response.data);
        }
        else
        {
            fail(text);
            // fail runs before the toast, and both receive the whole reply text rather than only
            // its message.
            GameRoot.Ins.ShowNetWorkError(text);
        }
    }
}
