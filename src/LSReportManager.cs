/*
 * Posts the game's events to the server as form fields through NetworkTool. Report ignores both
 * outcomes. GameReport and GameEventKeyReport share Post, which calls back only on success; on a
 * network error or non-zero code the callback does not run, though NetworkTool still toasts a
 * non-zero reply.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Sends the game's events to the server. GameReport and GameEventKeyReport hand the server's
/// VideoResultModel to the callback.
/// </summary>
public class LSReportManager : BaseMgr<LSReportManager>
{
    public void Report(string key)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["key"] = key;
        MonoBaseMgr<NetworkTool>.Instance().POST<BaseModel>(HttpManager.URL_REPORT, dic, (string res, BaseModel model) => { }, (string error) => { });
    }

    public void GameReport(string type, string sub, int num, Action<VideoResultModel> callback)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["type"] = type;
        dic["sub"] = sub;
        // num travels as its decimal text, since POST turns each value into a string with
        // Convert.ToString.
        dic["num"] = num;
        Post(HttpManager.URL_GAME_REPORT, dic, callback);
    }

    public void GameEventKeyReport(string key, string sub, Action<VideoResultModel> callback)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["key"] = key;
        dic["sub"] = sub;
        Post(HttpManager.URL_EVENT_KEY_REPORT, dic, callback);
    }

    void Post(string url, Dictionary<string, object> dic, Action<VideoResultModel> callback)
    {
        MonoBaseMgr<NetworkTool>.Instance().POST<VideoResultModel>(url, dic, (string res, VideoResultModel model) =>
        {
            // callback is invoked without a null check, so callers of GameReport and
            // GameEventKeyReport must pass one.
            callback(model);
        }, (string error) => { });
    }
}
