/*
 * Drives the home screen's bottom bar, which has a task panel and share, comment and level
 * buttons. Broadcasts of home info update the level label and trigger a task fetch, and the
 * fetched task fills the panel through SetupSubView. The task action label pulses through a
 * looping tween sequence tagged with a string id, so SetupSubView can pause or resume it by that
 * id. A once-per-second countdown in Update reveals the comment hint after a random delay.
 * GoBtnAction either claims a finished task's reward and refetches, or opens a screen chosen by
 * the task's reference value.
 */
using cj;
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeBottom : MonoBehaviour
{
    public Button taskBtn;
    public Button shareBtn;
    public Button commentBtn;
    public Button levelBtn;
    public Text taskAddCountText;
    public Text taskTitleText;
    public Text taskContentText;
    public Image taskIcon;
    public Text taskActionText;
    public Text levelText;
    public GameObject commentTig;
    public Text commentText;
    /// <summary>
    /// Starts as an empty instance so GoBtnAction has something to compare before the first fetch;
    /// SetupSubView replaces it.
    /// </summary>
    [HideInInspector]
    public TaskInfo taskInfo = new TaskInfo();
    /// <summary>
    /// Set only by the question broadcast; shareBtnAction uses it only as a gate before opening the
    /// native share.
    /// </summary>
    [HideInInspector]
    public LSQuestionModel model;
    Sequence seq;

    /// <summary>
    /// Accumulates frame time until a whole second passes; remainTime counts those seconds down, so
    /// the comment hint first appears after about 30 seconds.
    /// </summary>
    private float timer = 0f;
    private float remainTime = 30f;
    // Start is called before the first frame update
    void Start()
    {
        // RefreshHomeData is the entry point for task loading, because it calls RequestData on
        // every home info reload.
        Messenger<HomeInfo>.AddListener(MessageEventDef.ReloadHomeInfo.ToString(), RefreshHomeData);
        Messenger<LSQuestionModel>.AddListener(MessageEventDef.ScrollMainRloadModel.ToString(), RefreshItemData);
        commentTig.SetActive(false);
        seq = DOTween.Sequence();
        // The zero-duration step snaps the label to 0.9 scale, then it grows to 1.1 over 0.8 s and
        // shrinks back over 0.8 s, giving a 1.6 s pulse.
        seq.Append(taskActionText.gameObject.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0f));
        seq.Append(taskActionText.gameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.8f));
        seq.Append(taskActionText.gameObject.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.8f));
        // -1 loops forever, and the id "taskActionText" is what DOTween.Pause and DOTween.Play
        // target in SetupSubView.
        seq.SetLoops(-1).SetId("taskActionText");
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Ticks once per second while the countdown is positive; after it reaches zero it is
        // immediately reset, so the condition keeps holding.
        if (timer >= 1f && remainTime > 0)
        {
            timer = 0f;
            remainTime -= 1;
            if(remainTime <= 0)
            {
                // The random number is only written when the hint is hidden, so a visible hint
                // keeps its number until commentBtnAction hides it. Random.Range with ints
                // excludes the maximum, giving 30 to 99.
                if (!commentTig.activeInHierarchy)
                {
                    commentTig.SetActive(true);
                    commentText.text = UnityEngine.Random.Range(30, 100).ToString();
                }
                // Restarts the countdown at 30 to 99 seconds whether or not the hint was already
                // showing.
                remainTime = UnityEngine.Random.Range(30, 100);
            }
        }
    }

    public void RequestData()
    {
        // On success only the nested taskInfo is passed to SetupSubView; errors are logged and the
        // panel keeps its old content.
        MonoBaseMgr<NetworkTool>.Instance().GET<TaskInfoModel>(HttpManager.URL_TASK_INFO, null, (string res, TaskInfoModel model) =>
        {
            SetupSubView(model.taskInfo);

        }, (string error) =>
        {
            Debug.Log(error);
        });
        
    }

    public void SetupSubView(TaskInfo infoModel)
    {
        // Stored before the try block, so GoBtnAction acts on the new task even if a UI assignment
        // below throws.
        taskInfo = infoModel;
        try
        {
            taskTitleText.text = infoModel.title;
            taskContentText.text = "(" + infoModel.completedNum.ToString() + "/" + infoModel.targetNum.ToString() + ")";
            // A finished task shows a green "claim" label with the pulse paused; an unfinished one
            // shows a red "go" label with the pulse resumed.
            if(infoModel.completedNum >= infoModel.targetNum)
            {
                taskActionText.text = "<color=#25FF4F>领取</color>";
                DOTween.Pause("taskActionText");
            }
            else
            {
                taskActionText.text = "<color=#FA4260>前往</color>";
                DOTween.Play("taskActionText");
            }
            // Award type 1 shows a cash amount with a red icon, and type 2 shows a count with a
            // music icon; any other type leaves the previous text and icon.
            if (infoModel.awardType == 1)
            {
                taskAddCountText.text = "+" + infoModel.cashStr + "元";
                taskIcon.sprite = Resources.Load<Sprite>("Images/Public/public_red_icon");
            }
            else if (infoModel.awardType == 2)
            {
                taskAddCountText.text = "+" + infoModel.cashStr + "个";
                taskIcon.sprite = Resources.Load<Sprite>("Images/Public/public_music_icon");
            }

        }
        catch (System.Exception s)
        {

        }
    }

    //领取或者去完成
    public void GoBtnAction()
    {
        // The claim branch runs when completedNum has reached targetNum, for example 5/5;
        // otherwise the player is sent to the screen that advances the task.
        if (taskInfo == null)
            return;
        if (taskInfo.completedNum >= taskInfo.targetNum)
        {

            BaseMgr<LSReportManager>.Instance().Report("task_receive_button_click");
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["id"] = taskInfo.id;
            // The reward toast uses style 2 for cash and style 1 for music, and it updates the
            // matching progress display; RequestData then reloads the panel with the task's new
            // state.
            MonoBaseMgr<NetworkTool>.Instance().POST<TaskInfoModel>(HttpManager.URL_TASK_RECEIVE, dic, (string res, TaskInfoModel model) =>
            {
                TaskInfo info = model.awardInfo;
                GameRoot.Ins.Show<PublicRewardToast>("Prefabs/UI/Popup/", "PublicRewardToast", CanvasType.PopupCanvas2,
                    (PublicRewardToast a) =>
                    {
                        TxtToastModel textModel = new TxtToastModel();
                        textModel.title = info.cashStr;
                        textModel.subTitle = info.cashStr;
                        if (info.awardType == 1)
                        {
                            a.ShowModel(textModel, 2);
                            TipsMoney.Instance.ShowCashProgress(null);
                        }
                        else if (info.awardType == 2)
                        {
                            a.ShowModel(textModel, 1);
                            TipsMoney.Instance.ShowMusicProgress(null);
                        }

                    });
                RequestData();
            }, (string error) =>
            {
                Debug.Log(error);
            });

        }
        else
        {
            BaseMgr<LSReportManager>.Instance().Report("task_togo_button_click");
            // Only references 1 and 3 open a screen; 0, 2 and other values do nothing beyond the
            // click report.
            switch (taskInfo.reference)
            {
                case 0:
                    
                    break;
                case 1:
                    GameRoot.Ins.Show("Prefabs/UI/Main/", "GodCash", CanvasType.PopupCanvas2);
                    break;
                case 2:
                    
                    break;
                case 3:
                    GameRoot.Ins.Show("Prefabs/UI/Main/", "RedGroupCenter", CanvasType.PopupCanvas2);
                    break;
                default: break;
            }
        }
    }

    public void RefreshHomeData(HomeInfo homeInfo)
    {
        try
        {
            // The label reads "第N关" (level N) with N taken from answerNum; fetching the task here
            // ties task refreshes to every home info reload.
            levelText.text = "第" + homeInfo.answerNum.ToString() + "关";
            RequestData();
        }
        catch (System.Exception s)
        {

        }
    }
    public void RefreshItemData(LSQuestionModel model)
    {
        this.model = model;
    }
    public void shareBtnAction()
    {
        Debug.Log("shareBtnAction");
        BaseMgr<LSReportManager>.Instance().Report("share_tab_click");
        // The share report is posted before the model check, so it is sent even when the share
        // itself is skipped.
        MonoBaseMgr<NetworkTool>.Instance().POST<BaseModel>(HttpManager.URL_WX_SHARE, null, (string res, BaseModel model) =>
        {
            Messenger.Broadcast(MessageEventDef.HomeInfo.ToString());
        }, (string error) =>
        {
        });
        if (this.model == null)
        {
            Debug.Log("无分享数据");
            return;
        }
        // shareUrl comes from the config that HomeCenter.RequestConfig stores on GameManager, so
        // sharing does nothing until that request has succeeded.
        if (MonoBaseMgr<GameManager>.Instance().configModel.shareUrl != null)
        {
            CallingNativeMethods.Instance.WxChatShared("猜歌视频号", "猜歌视频号，赶快去观看视频吧", MonoBaseMgr<GameManager>.Instance().configModel.shareUrl);
        }
    }
    public void commentBtnAction()
    {
        Debug.Log("commentBtnAction");
        BaseMgr<LSReportManager>.Instance().Report("vxgroup_tab_click");
        // Hiding the hint here lets Update's countdown reveal it again later.
        commentTig.SetActive(false);
        GameRoot.Ins.Show("Prefabs/UI/Main/", "RedGroupCenter", CanvasType.PopupCanvas2);
    }
    public void levelBtnAction()
    {
        Debug.Log("levelBtnAction");
        BaseMgr<LSReportManager>.Instance().Report("record_tab_click");
        GameRoot.Ins.Show("Prefabs/UI/Popup/", "RecordHistory", CanvasType.PopupCanvas2);
    }


}
