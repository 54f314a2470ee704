using cj;
using UnityEngine;

/// <summary>
/// Started once by GameRoot: fetches the home info whenever a screen asks for it, and shows the
/// first-run consent until it has been given.
/// </summary>
public class GameManager : MonoBaseMgr<GameManager>
{
    public bool isInit = false;
    public GameConfigModel configModel = new GameConfigModel();

    const string FirstToastKey = "FirstToast";

    public void Init()
    {
        isInit = true;
        Loom.Initialize();
        Messenger.AddListener(MessageEventDef.HomeInfo.ToString(), RequestHomeInfo);
        RequestHomeInfo();
        if (PlayerPrefs.GetInt(FirstToastKey, 0) != 1)
        {
            GameRoot.Ins.Show("Prefabs/UI/Popup/", "FirstToast", CanvasType.PopupCanvas2);
        }
    }

    public void SetFirstToast(int value)
    {
        PlayerPrefs.SetInt(FirstToastKey, value);
    }

    void RequestHomeInfo()
    {
        MonoBaseMgr<NetworkTool>.Instance().GET<HomeInfo>(HttpManager.URL_HOME_INFO, null, (string res, HomeInfo model) =>
        {
            Messenger<HomeInfo>.Broadcast(MessageEventDef.ReloadHomeInfo.ToString(), model);
        }, (string error) =>
        {
            Debug.Log(error);
        });
    }
}
