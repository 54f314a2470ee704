using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// The song on screen: sends the current question to the home screens, plays its video and moves on
/// to the next, fetching more when the list runs out.
/// </summary>
public class ScrollMain : MonoBehaviour
{
    public static ScrollMain Ins;
    public VideoPlayer videoPlayer;
    List<LSQuestionModel> list = new List<LSQuestionModel>();
    int index = 0;

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        RequestList();
    }

    void RequestList()
    {
        MonoBaseMgr<NetworkTool>.Instance().GET<List<LSQuestionModel>>(HttpManager.URL_QUESTION_LIST, null, (string res, List<LSQuestionModel> model) =>
        {
            list = model;
            index = 0;
            ShowCurrent();
        }, (string error) =>
        {
            Debug.Log(error);
        });
    }

    void ShowCurrent()
    {
        if (index >= list.Count)
            return;
        LSQuestionModel model = list[index];
        Messenger<LSQuestionModel>.Broadcast(MessageEventDef.ScrollMainRloadModel.ToString(), model);
        videoPlayer.url = model.url;
        videoPlayer.Play();
    }

    public void MoveDirection(AnswerMode mode)
    {
        Debug.Log("MoveDirection " + mode);
        index++;
        if (index >= list.Count)
        {
            RequestList();
            return;
        }
        ShowCurrent();
    }
}
