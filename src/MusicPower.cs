/*
 * Offers extra note energy in return for watching a rewarded video. The button pulses, and the
 * type set by ShowType (1 or any other value) decides which report events are sent. A finished
 * video starts a request that adds energy; on success it refreshes home info and the progress
 * bars, shows a reward popup and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MusicPower : MonoBehaviour
{
    public Text title;
    [HideInInspector]
    public int type = 0;
    public GameObject videoBtn;
	void Start ()
    {
        var seq = DOTween.Sequence();
        seq.Append(videoBtn.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0));
        seq.Append(videoBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.8f));
        seq.Append(videoBtn.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.8f));
        seq.SetLoops(-1);
    }
   
    public void ShowType(int type)
    {
        this.type = type;
        if (type == 1)
            LSReportManager.Instance().Report("active_add_energy_show");
        else                      
            LSReportManager.Instance().Report("passive_add_energy_show");
    }

	void Update ()
    {
		
	}

    public void RenewAction()
    {
        // The click is reported first, then the generic video event, and only then is the ad
        // shown.
        if (type == 1)
            LSReportManager.Instance().Report("active_add_energy_video");
        else
            LSReportManager.Instance().Report("passive_add_energy_video");
        LSReportManager.Instance().GameReport("video", null, 1, (model) => { }) ;
        LSRewardAd.Instance.showVideo((res) =>
        {
            // The ad callback hands RequestData to the main thread through Loom before any network
            // or UI work runs.
            Loom.QueueOnMainThread(t =>
            {
                RequestData();

            }, null);
        }, "观看完整视频后即可获得奖励");
    }
    public void RequestData()
    {
        MonoBaseMgr<NetworkTool>.Instance().POST<MusicPowerModel>(
            HttpManager.URL_INCR_STRENGTH,
            null,
            (res, model) =>
            {
                Messenger.Broadcast(MessageEventDef.HomeInfo.ToString());
                GameRoot.Ins.Show<PublicRewardToast>("Prefabs/UI/Popup/", "PublicRewardToast", CanvasType.PopupCanvas2, (a) =>
                {
                    TxtToastModel subModel = new TxtToastModel();
                    // The popup title is a fixed 20, not a value from the response, and a null
                    // balanceAward becomes an empty subtitle.
                    subModel.title = "20";
                    subModel.subTitle = model.balanceAward ?? "";
                    a.ShowModel(subModel, 0);
                });

                TipsMoney.Instance.ShowCashProgress(null);
                TipsMoney.Instance.ShowMusicProgress(null);

                // The dialog hides only on success; a failed request leaves it open.
                ExitAction();
            },
            (error) =>
            {
            }
        );
    }

    public void ExitAction()
    {
        GameRoot.Ins.Hide(this.gameObject);
    }
}
