// Stand-ins for the phone's native side: the bridge (web page, login, share), the permission request and
// the SDK start-up that follows the user's consent. Each logs what it was asked.
using System.Collections.Generic;
using UnityEngine;

public class CallingNativeMethods
{
    public static CallingNativeMethods Instance = new CallingNativeMethods();

    public void OpenWebPage(string url, string title) => Debug.Log("CallingNativeMethods.OpenWebPage " + title + " " + url);
    public void InitWxLogin() => Debug.Log("CallingNativeMethods.InitWxLogin");
    public void WxChatShared(string title, string desc, string url) => Debug.Log("CallingNativeMethods.WxChatShared " + title + " " + desc + " " + url);
}

public class AndroidPermissionMgr
{
    public static List<string> permissionList = new List<string>();

    public static void StartCheckPermission(float delay) =>
        Debug.Log("AndroidPermissionMgr.StartCheckPermission " + delay + " " + string.Join(",", permissionList));
}

public class AppConfig
{
    public static AppConfig Instance = new AppConfig();

    public void Init() => Debug.Log("AppConfig.Init");
}
