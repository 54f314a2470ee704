/*
 * Keeps a scene-wide singleton that initializes GameManager once, sends the app-start and login
 * reports, and hosts shared UI and sound helpers. Windows are loaded from Resources as path plus
 * name, instantiated under one of four canvases picked by CanvasType, and renamed to that name.
 * Because of the renaming, later Show calls and FindView/RemoveView can find a window again by
 * name. It also shows toasts through wipsWindow, turns error JSON into a toast, and plays three
 * feedback sounds.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameRoot : MonoBehaviour
{
    
    /// <summary>
    /// Set in Awake, so the most recently woken GameRoot is the one other code reaches.
    /// </summary>
    public static GameRoot Ins;//单例
    public AudioSource rightAudio;
    public AudioSource errorAudio;
    public AudioSource flyRedAudio;
    
    public Canvas mainCanvas;
    public Canvas popupCanvas;
    public Canvas extraCanvas;
    public Canvas tipsCanvas;

    public TipsWindow wipsWindow;

    private void Awake()
    {
        Ins = this;
        Application.targetFrameRate = 60;
        // Init runs only while isInit is false, so a second GameRoot does not initialize
        // GameManager again.
        if (!(MonoBaseMgr<GameManager>.Instance().isInit))
        {
            MonoBaseMgr<GameManager>.Instance().Init();
        }
    }

    void Start()
    {
        BaseMgr<LSReportManager>.Instance().Report("app_start");
        BaseMgr<LSReportManager>.Instance().GameEventKeyReport("login", null, (VideoResultModel model) => { });
    }

    // Update is called once per frame
    void Update()
    {
    }
    //检查父节点的指定物体是否存在
    public bool FindView(Transform parent,string subName)
    {
        // Only direct children are checked, and the loop returns true at the first name match.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if(child.name == subName)
            {
                return true;
            }
        }

        return false;
    }
    //检查父节点的指定物体是否存在
    //存在则删除
    public void RemoveView(Transform parent, string subName)
    {
        // Destroy takes effect at the end of the frame, so childCount and indices don't shift here
        // and every direct child with that name is removed.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == subName)
            {
                Destroy(child.gameObject);
            }
        }
    }


    public int redLevelIdx;

    /// <summary>
    /// Starts from the main canvas, so any CanvasType value the switch does not list falls back to
    /// it.
    /// </summary>
    public Transform GetCanvasTrans(CanvasType type)
    {
        Transform parent = this.mainCanvas.transform;
        switch (type)
        {
            case CanvasType.MainCanvas0:
                parent = this.mainCanvas.transform;
                break;
            case CanvasType.ExtraCanvas1:
                parent = this.extraCanvas.transform;
                break;
            case CanvasType.PopupCanvas2:
                parent = this.popupCanvas.transform;
                break;
            case CanvasType.TipsCanvas10:
                parent = this.tipsCanvas.transform;
                break;
        }
        return parent;
    }

    public void Show(string path, string name, CanvasType type = CanvasType.PopupCanvas2)
    {
        Transform parent = GetCanvasTrans(type);
        // A window already shown under this name is destroyed first, so showing it again replaces
        // it instead of stacking a copy.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                Destroy(child.gameObject);
            }
        }
        // If the prefab fails to load, Instantiate throws and the error is only logged; the old
        // copy has already been scheduled for destruction.
        try
        {

            GameObject window = GameObject.Instantiate(Resources.Load<GameObject>(path + name), parent);
            window.name = name;
        }
        catch (Exception e)
        {
            Debug.Log(path + name + " = " + $"{e.Message}");
        }

    }

    /// <summary>
    /// Unlike Show, this overload leaves same-named windows in place and does not catch load
    /// failures; success gets whatever GetComponent&lt;T&gt; returns on the new root.
    /// </summary>
    public void Show<T>(string path, string name, CanvasType type, Action<T> success)
    {
        Transform parent = GetCanvasTrans(type);

        var cloneObj = GameObject.Instantiate(Resources.Load<GameObject>(path + name), parent);

        cloneObj.name = name;

        T resultObj = cloneObj.GetComponent<T>();

        success(resultObj);
    }

    public void ShowToast(string str)
    {
        wipsWindow.ShowTips(str);
    }

    public void ShowNetWorkError(string json)
    {
        try
        {
            // Only the message of the parsed envelope is shown, and any parse exception is
            // swallowed, so malformed JSON shows nothing.
            Response<BaseModel> response = JsonMapper.ToObject<Response<BaseModel>>(json);
            if (response != null)
            {
                ShowToast(response.message);
            }
            
        }
        catch (Exception)
        {
            
        }
        
    }
    public void Hide(GameObject window)
    {
        Destroy(window);
    }
    //播放正确语音
    public void PlayRightBG()
    {
        // No sound plays when no clip is assigned.
        if (rightAudio.clip != null)
        {
            Debug.Log("PlayRightBG");
            rightAudio.Play();
        }
    }
    //播放错误语音
    public void PlayErrorBG()
    {
        if (errorAudio.clip != null)
        {
            Debug.Log("PlayErrorBG");
            errorAudio.Play();
        }
    }

    public void PlayFlyRedBG()
    {
        if (flyRedAudio.clip != null)
        {
            flyRedAudio.Play();
        }
    }
}
