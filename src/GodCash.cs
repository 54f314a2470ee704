/*
 * Drives a panel that shows level progress and a list of rows fetched from the server, rebuilding
 * them on each reply and whenever the GodCashList message is broadcast. On open it slides the top,
 * bottom and video button into place, pulses the video button forever and hides the exit button
 * for three seconds. PromoteLevel shows a rewarded video, and a successful view reaches
 * RequestData, which offers a popup to promote again, refreshes the list and tells the home view
 * to update.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GodCash : MonoBehaviour
{
	public Transform scrollContent;

	GodCash_Item scrollItem;

    GodCashModel model;

    public Text currentLevel;
    public Text nextLevel;
    public Image progress;
    public Text progressTitle;

    public Transform top;
    public Transform videoBtn;
    public Transform bottom;

    public GameObject exitBtn;

	void Start ()
	{
		scrollItem = Resources.Load<GodCash_Item>("Prefabs/UI/Sub/GodCash_Item");

        RequestListData();

        Messenger.AddListener(MessageEventDef.GodCashList.ToString(), RequestListData);

        // The zero-duration tween offsets the panel by 5 units and the 0.5 s tween moves it back
        // toward its current position, so it slides in; bottom and videoBtn follow the same
        // pattern.
        top.DOMoveY(top.position.y+5.0f,0);
        top.DOMoveY(top.position.y, 0.5f);

        bottom.DOMoveY(bottom.position.y - 10f, 0f);
        bottom.DOMoveY(bottom.position.y, 0.5f);

        videoBtn.DOMoveX(videoBtn.position.x - 5f, 0f);
        videoBtn.DOMoveX(videoBtn.position.x, 0.5f);

        StartCoroutine(ShowCloseAction());

        BaseMgr<LSReportManager>.Instance().Report("songgod_pop_show");

        var seq = DOTween.Sequence();
        seq.Append(videoBtn.gameObject.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0));
        seq.Append(videoBtn.gameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.8f));
        seq.Append(videoBtn.gameObject.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.8f));
        seq.SetLoops(-1);
    }

    IEnumerator ShowCloseAction()
    {
        exitBtn.SetActive(false);

        yield return new WaitForSeconds(3);

        exitBtn.SetActive(true);
    }

    public void RequestListData()
    {
        // Errors are ignored, so a failed request leaves the previous rows and labels as they
        // were.
        MonoBaseMgr<NetworkTool>.Instance().GET<GodCashModel>(HttpManager.URL_CAISHEN_LIST, null, (res, model) =>
        {
            SetupSubUI(model);
        }, (error) =>
        {
            
        });
    }

    public void SetupSubUI(GodCashModel model)
    {
        this.model = model;

        currentLevel.text = model.caishenLevel + "级";
        nextLevel.text = model.maxLevel + "级";
        progress.fillAmount = (float)model.caishenProcess;
        // caishenProcess is used as a fraction: 0.5 fills half the bar and reads 50%.
        progressTitle.text = "提现进度：" + ((model.caishenProcess*100.00f)+"%");
        
        // Destroy takes effect only at the end of the frame, so childCount stays fixed and every
        // old row is removed while the loop indexes them.
        for (int i = 0; i < scrollContent.childCount; i++)
        {
            Destroy(scrollContent.GetChild(i).gameObject);
        }

        foreach (var item in model.caishenList)
        {
            GodCash_Item rank = Instantiate(scrollItem, scrollContent).GetComponent<GodCash_Item>();
            rank.Init(item);
            rank.gameObject.SetActive(true);
        }
    }

    public void PromoteLevel()
    {
        BaseMgr<LSReportManager>.Instance().Report("songgod_promote_button_click");

        BaseMgr<LSReportManager>.Instance().GameReport("video", null, 1, (model) =>{

        });

        LSRewardAd.Instance.showVideo((res) =>
        {
            Debug.Log("111 = " + res);

            BaseMgr<LSReportManager>.Instance().Report("songgod_promote_video");

            if (res)
            {
                // The ad callback is queued onto the main thread through Loom before RequestData
                // touches Unity objects; when res is false nothing further happens.
                Loom.QueueOnMainThread(param =>
                {
                    RequestData();

                }, null);
            }

        }, "观看完整视频后即可提升等级");
    }

    void RequestData()
    {
        // The popup's confirm action calls PromoteLevel again, so promotions can be chained; the
        // list refresh and HomeInfo broadcast run once the report reply arrives.
        BaseMgr<LSReportManager>.Instance().GameReport("video", "caishen", 1, (vrm) =>{

            GameRoot.Ins.Show<GodAgainToast>("Prefabs/UI/Popup/", "GodAgainToast", CanvasType.PopupCanvas2, res =>{

				res.ShowModel(vrm,()=>{

                    BaseMgr<LSReportManager>.Instance().Report("songgod_continue_promote_video");

					Debug.Log("再次提升");
                    PromoteLevel();

                });
            });

            RequestListData();

            Messenger.Broadcast(MessageEventDef.HomeInfo.ToString());
        });
    }

    public void ExitAction()
    {
        GameRoot.Ins.Hide(this.gameObject);
    }
}
