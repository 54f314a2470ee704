/*
 * Runs the home screen's central guessing round, which has two answer buttons, a streak badge and
 * a repeat-guess tag. A question broadcast places the correct and wrong answers on randomly chosen
 * sides; a tap locks both buttons, marks the pick and posts it to the server. The verdict opens a
 * reward or failure popup, where a rewarded video can multiply the reward or revive the player.
 * Each path ends in NextFollowPiece, which shows any reward, resets and re-animates the buttons,
 * scrolls to the next item and may force a video. Update counts seconds toward timed
 * interstitials, and adPopIdx counts correct answers toward the forced video.
 */
using cj;
using DG.Tweening;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeCenter : MonoBehaviour
{
    public GameObject continueObject;
    public Text continueCount;
    public Text continueContent;

    public GameObject repeatObject;
    public Text repeatText;

    public Button leftAnswerBtn;
    public Button rightAnswerBtn;

    public Text answerLeftText;
    public Text answerRightText;
    /// <summary>
    /// True when the correct answer is on the right button; it is re-rolled for each question and
    /// read when a tap is scored.
    /// </summary>
    [HideInInspector]
    public bool answerAtRight;
    private HomeInfo homeInfo;
    private LSQuestionModel questionModel;
    private AnswerModel answerModel;
    /// <summary>
    /// Replaced by the server config in RequestConfig; its screenAd and adPop values drive Update
    /// and ShowAdPop.
    /// </summary>
    GameConfigModel configModel = new GameConfigModel();

    private Transform leftTrans; 
    private Transform rightTrans;

    public GameObject repeatTag;
    /// <summary>
    /// screenAdIdx counts seconds toward the next interstitial, adPopIdx counts correct answers
    /// since the last video, and isMul marks a claimed multiplied reward so NextFollowPiece picks
    /// the mask toast.
    /// </summary>
    private int screenAdIdx = 0;
    private double timer = 0.0;
    private int adPopIdx = 0;
    private bool isMul = false;
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            timer = 0f;
            screenAdIdx++;
            // With screenAd set to 60, an interstitial is shown every 60 seconds; a value of zero
            // or below disables it while the counter keeps climbing.
            if (screenAdIdx >= configModel.screenAd && configModel.screenAd > 0)
            {
                screenAdIdx = 0;
                ShowScreenAd();
            }
        }
    }
    public void ShowScreenAd()
    {
        // The ad's completion is queued onto the main thread but does nothing.
        LSInterstitialAd.Instance.showInterstitialAd((bool res) =>
        {
            Loom.QueueOnMainThread((object a) =>
            {
            }, null);
        });
    }
    void Start()
    {
        leftTrans = leftAnswerBtn.transform;
        rightTrans = rightAnswerBtn.transform;
        Messenger<HomeInfo>.AddListener(MessageEventDef.ReloadHomeInfo.ToString(), RefreshHomeData);
        Messenger<LSQuestionModel>.AddListener(MessageEventDef.ScrollMainRloadModel.ToString(), RefreshItemData);
        // The config is fetched once at start; ShowAdPop fetches it again only if it has become
        // null.
        RequestConfig();
        repeatTag.SetActive(false);
    }

    void RequestConfig()
    {
        MonoBaseMgr<NetworkTool>.Instance().GET<GameConfig>(HttpManager.URL_CAIGE_CONFIG, null, (string res, GameConfig model) =>
        {
            // Also stored on GameManager, where HomeBottom reads the share URL.
            MonoBaseMgr<GameManager>.Instance().configModel = model.songConfig;
            this.configModel = model.songConfig;
        }, (string error) =>
        {
        });
    }
    public void RefreshHomeData(HomeInfo homeInfo)
    {
        try
        {
            this.homeInfo = homeInfo;
            // The streak badge appears only for a positive streak, for example "x3" with its award
            // text.
            if (homeInfo.continuousNum > 0)
            {
                continueObject.gameObject.SetActive(true);
                continueCount.text = "x" + homeInfo.continuousNum.ToString();
                continueContent.text = homeInfo.continuousAwardStr;
            }
            else
            {
                continueObject.gameObject.SetActive(false);
            }
            repeatText.text = homeInfo.wdDesc;
            // The repeat tag shows once wdPercentage reaches 1 or more.
            if(homeInfo.wdPercentage >= 1)
            {
                repeatTag.SetActive(true);
            }
            else
            {
                repeatTag.SetActive(false);
            }
        }
        catch (System.Exception s)
        {

        }
    }
    public void RefreshItemData(LSQuestionModel model)
    {
        questionModel = model;
        try
        {
            // A coin flip: when it is true the correct answer goes on the right button and the
            // wrong one on the left.
            answerAtRight = AnswerAtRight();
            if (answerAtRight)
            {
                answerRightText.text = model.correctAnswer;
                answerLeftText.text = model.errorAnswer;
            }
            else
            {
                answerRightText.text = model.errorAnswer;
                answerLeftText.text = model.correctAnswer;
            }
        }
        catch (System.Exception s)
        {

        }
    }

    //重复猜歌
    public void RepeatCashAction()
    {
        BaseMgr<LSReportManager>.Instance().Report("homepage_repeat_icon_click");
        GameRoot.Ins.Show("Prefabs/UI/Main/", "RepeatCash", CanvasType.PopupCanvas2);
    }
    //选择项
    public void RightAction()
    {
        LimitClickSecond(AnswerMode.AnswerRight);
    }
    public void LeftAction()
    {
        LimitClickSecond(AnswerMode.AnswerLeft);
    }
    void LimitClickSecond(AnswerMode mode)
    {
        // Checks run in this order: home info must exist, stamina must be positive (otherwise the
        // "体力不足" (not enough stamina) popup opens in type 2), and a question must be loaded.
        if(homeInfo == null)
        {
            Debug.Log("homeInfo = null");
            return;
        }
        if (homeInfo.strength <= 0)
        {
            GameRoot.Ins.Show<MusicPower>("Prefabs/UI/Popup/", "MusicPower", CanvasType.PopupCanvas2, (MusicPower res) =>
            {
                res.title.text = "体力不足";
                res.ShowType(2);
            });
            return;
        }
        if (questionModel == null)
            return;
        bool answer = false;

        // Both buttons are locked against repeat taps until EnableButton or ResetBtn runs.
        leftAnswerBtn.enabled = false;
        rightAnswerBtn.enabled = false;
        switch (mode)
        {
            case AnswerMode.AnswerLeft:
                // Sprite names ending in "right" mark a correct pick and "error" a wrong one. For
                // example, when answerAtRight is false a left tap loads home_left_right and answer
                // becomes true.
                string leftName =answerAtRight? "home_left_error" : "home_left_right";
                leftAnswerBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Home/" + leftName);
                answer = !answerAtRight;
                break;
            case AnswerMode.AnswerRight:
                string rightName = answerAtRight ? "home_right_right" : "home_right_error";
                rightAnswerBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Home/" + rightName);
                answer = answerAtRight;
                break;
        }
        Debug.Log("answer = " + answer.ToString());
        RequestAnswer(answer);
    }

    void RequestAnswer(bool answer)
    {
        if (questionModel == null)
            return;
        // The server receives the verdict as the string "1" or "0", together with both answers,
        // the question id as a string, and the url.
        string json = JsonMapper.ToJson(new Dictionary<string, object>
        {
            ["correct"] = answer?"1":"0",
            ["correctAnswer"] = questionModel.correctAnswer,
            ["questionId"] = questionModel.id.ToString(),
            ["errorAnswer"] = questionModel.errorAnswer,
            ["url"] = questionModel.url
        });
        MonoBaseMgr<NetworkTool>.Instance().PostBodyJson<AnswerModel>(HttpManager.URL_CAIGE_ANSWER, null, json, (string res, AnswerModel model) =>
        {
            Messenger.Broadcast(MessageEventDef.HomeInfo.ToString());
            AnswerDeal(model);
        }, (string error) =>
        {
            // On a network error the round still advances after a second, with no reward toast.
            StartCoroutine(NextFollowPiece(null));
            Debug.Log(error);
        });
    }

    void AnswerDeal(AnswerModel model)
    {
        this.answerModel = model;
        if (model.correct)
        {
            GameRoot.Ins.PlayRightBG();
            // Each correct answer moves adPopIdx toward the adPop threshold checked in ShowAdPop.
            adPopIdx +=1;
      
            GameRoot.Ins.Show <LevelRedToast>("Prefabs/UI/Popup/", "LevelRedToast", CanvasType.PopupCanvas2, (LevelRedToast res) =>
            {
                res.ShowModel(model);
                res.CallBack((int type,int mul)=> {
                    // Type 1 means the player chose to watch a video for the mul multiplier; any
                    // other type continues with the normal reward toast.
                    if(type == 1)   
                    {
                        if(model != null)
                        {
                            BaseMgr<LSReportManager>.Instance().GameReport("video", null, 1, (VideoResultModel result) =>
                            {
                            });
                            // The buttons are re-enabled before the video plays.
                            this.EnableButton();
                            LSRewardAd.Instance.showVideo((bool finished) =>
                            {
                                // The ad callback is moved onto the main thread before reports, UI
                                // and network calls run.
                                Loom.QueueOnMainThread((object a) =>
                                {
                                    //领取翻倍
                                    BaseMgr<LSReportManager>.Instance().GameReport("video", null, 1, (VideoResultModel result) =>
                                    {
                                    });
                                    // A watched video resets the counter, which pushes back the
                                    // next forced video.
                                    adPopIdx = 0;
                                    BaseMgr<LSReportManager>.Instance().Report("answer_double_button_video");
                                    // A finished video claims the multiplied reward; a skipped one
                                    // continues with the original answerModel and its normal
                                    // toast.
                                    if (finished)
                                    {
                                        isMul = true;
                                        MulMoneyRequest(model, mul);
                                    }
                                    else
                                    {
                                        NextFollowAction(this.answerModel);
                                    }
                                }, null);
                            },"完整视频即可领取"+mul.ToString()+"倍领取");
                        }
                        else
                        {
                            NextFollowAction(answerModel);
                        }
                    }
                    else
                    {
                        NextFollowAction(answerModel);
                    }
                });
            });
            
        }
        else
        {
            GameRoot.Ins.PlayErrorBG();
            GameRoot.Ins.Show < LevelEndToast>("Prefabs/UI/Popup/", "LevelEndToast", CanvasType.PopupCanvas2, (LevelEndToast res) =>
            {
                res.CallBack((int type) => {
                    // On a wrong answer, type 1 offers a revive video; a finished video posts the
                    // revive request, and anything else continues with no reward.
                    if (type == 1)
                    {
                        if (model != null)
                        {
                            BaseMgr<LSReportManager>.Instance().GameReport("video",null,1, (VideoResultModel result) =>
                            {
                            });
                            this.EnableButton();
                            LSRewardAd.Instance.showVideo((bool finished) =>
                            {
                                Loom.QueueOnMainThread((object a) =>
                                {
                                    //完整视频复活
                                    BaseMgr<LSReportManager>.Instance().Report("revive_video");
                                    if (finished)
                                    {
                                        FuHuoRequest();
                                    }
                                    else
                                    {
                                        NextFollowAction(null);
                                    }
                                }, null);
                            }, "观看完整视频后即可获得奖励");
                        }
                        else
                        {
                            NextFollowAction(null);
                        }
                    }
                    else
                    {
                        NextFollowAction(null);
                    }
                });
            });
        }
    }

    void MulMoneyRequest(AnswerModel model,int mul)
    {
        // The multiplier goes out with the answer's multipleSid. On success rewardStr is replaced
        // with the server's award before the toast shows; on failure the original rewardStr is
        // shown, and isMul is still true.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["mul"] = mul;
        dic["mulSid"] = model.multipleSid;
        MonoBaseMgr<NetworkTool>.Instance().POST<MulRewardModel>(HttpManager.URL_MUL_RED_RECEIVE, dic, (string res, MulRewardModel b) =>
        {
            Messenger.Broadcast(MessageEventDef.HomeInfo.ToString());
            answerModel.rewardStr = b.award;
            NextFollowAction(answerModel);
        }, (string error) =>
        {
            NextFollowAction(answerModel);
        });
    }
    void FuHuoRequest()
    {
        // The round continues with no model whether the revive succeeds or fails, so no reward
        // toast is shown.
        MonoBaseMgr<NetworkTool>.Instance().POST<BaseModel>(HttpManager.URL_FU_HUO, null, (string res, BaseModel model) =>
        {
            Messenger.Broadcast(MessageEventDef.HomeInfo.ToString());
            NextFollowAction();
        }, (string error) =>
        {
            NextFollowAction();
        });
    }
    public void NextFollowAction(AnswerModel model = null)
    {
        StartCoroutine(NextFollowPiece(model));
    }
    IEnumerator NextFollowPiece(AnswerModel model = null)
    {
        // A reward toast shows only when a model is passed: isMul selects the mask toast with
        // "+amount", otherwise the reward toast in style 2 shows the amount.
        if (model != null)
        {
            if (isMul)
            {
                GameRoot.Ins.Show<PublicMaskToast>("Prefabs/UI/Popup/", "PublicMaskToast", CanvasType.PopupCanvas2, (PublicMaskToast res) =>
                {
                    TxtToastModel model1 = new TxtToastModel();
                    model1.content = "+" + model.rewardStr;
                    res.ShowModel(model1);
                    TipsMoney.Instance.ShowCashProgress(null);
                });
            }
            else
            {
                GameRoot.Ins.Show<PublicRewardToast>("Prefabs/UI/Popup/", "PublicRewardToast", CanvasType.PopupCanvas2, (PublicRewardToast res) =>
                {
                    TxtToastModel model1 = new TxtToastModel();
                    model1.subTitle = model.rewardStr;
                    res.ShowModel(model1, 2);
                    TipsMoney.Instance.ShowCashProgress(null);
                });
            }
        }
        // Cleared so the next correct answer defaults to the normal toast.
        isMul = false;
        // The one-second pause comes before the reset; then the main list scrolls one step in the
        // AnswerLeft direction, and only after that is the forced video checked.
        yield return new WaitForSeconds(1f);
        ResetBtn();

        ScrollMain.Ins.MoveDirection(AnswerMode.AnswerLeft);

        ShowAdPop();
    }

    public void ShowAdPop()
    {
        // A missing config triggers a refetch, and the ad check is skipped this round.
        if(configModel == null)
        {
            RequestConfig();
            return;
        }
        // With adPop set to 3, the third correct answer since the last video forces one. The
        // counter resets as soon as the video is requested, whether or not it finishes.
        if (adPopIdx >= configModel.adPop)
        {
            BaseMgr<LSReportManager>.Instance().Report("force_video");
            EnableButton();
            LSRewardAd.Instance.showVideo((bool res) =>
            {
                Loom.QueueOnMainThread((object a) =>
                {
                    BaseMgr<LSReportManager>.Instance().GameReport("video", null, 1, (VideoResultModel model) =>
                    {
                    });
                }, null);
            },"观看完整视频后即可获得奖励");
            adPopIdx = 0;
        }
    }
    bool AnswerAtRight()
    {
        // Random.Range(0, 100) returns 0 to 99, so values 0 to 49 put the answer on the left, an
        // even split.
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    //恢复点击
    public void EnableButton()
    {
        // Only unlocks taps; ResetBtn also restores the default sprites and replays the entry
        // slide.
        leftAnswerBtn.enabled = true;
        rightAnswerBtn.enabled = true;
    }
    public void ResetBtn()
    {
        leftAnswerBtn.enabled = true;
        rightAnswerBtn.enabled = true;
        rightAnswerBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Home/home_right_bg");
        leftAnswerBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Home/home_left_bg");
        StartCoroutine(ShowBtn());

    }
    IEnumerator ShowBtn()
    {
        // Both buttons and the streak badge jump 3 world units outward and the repeat block jumps
        // 3 units down. After 2 seconds each slides back over 0.5 s from its current position,
        // which returns it to the start if nothing else moved it.
        leftAnswerBtn.transform.DOMove(leftAnswerBtn.transform.position - new Vector3(3f, 0f, 0f), 0f);
        rightAnswerBtn.transform.DOMove(rightAnswerBtn.transform.position + new Vector3(3f, 0f, 0f), 0f);
        repeatObject.transform.DOMove(repeatObject.transform.position - new Vector3(0f, 3f, 0f), 0f);
        continueObject.transform.DOMove(continueObject.transform.position - new Vector3(3f, 0f, 0f), 0f);
        yield return new WaitForSeconds(2f);
        leftAnswerBtn.transform.DOMove(leftAnswerBtn.transform.position + new Vector3(3f, 0f, 0f), 0.5f);
        rightAnswerBtn.transform.DOMove(rightAnswerBtn.transform.position - new Vector3(3f, 0f, 0f), 0.5f );
        repeatObject.transform.DOMove(repeatObject.transform.position + new Vector3(0f, 3f, 0f), 0.5f);
        continueObject.transform.DOMove(continueObject.transform.position + new Vector3(3f, 0f, 0f), 0.5f);

    }
}
