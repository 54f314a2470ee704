/*
 * Drives a marquee prize draw. On open it fetches the prize list and fills each box with an icon
 * and a label. LotteryBegin asks the server for the result, runs a lighted-box animation that
 * stops on the matching box, and then opens a reward popup suited to the prize type. isLotterying
 * and the hidden close button stop a second draw or a close from starting while the request or
 * animation is running. After the animation it broadcasts HomeInfo and UpdateRepeatCash and
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 走马灯抽奖
/// </summary>
public class LotteryVc : MonoBehaviour
{
    public List<Transform> boxList = new List<Transform>();
    [HideInInspector]
    public List<Transform> chooseBoxList = new List<Transform>();

    public GameObject lotteryContent;
    bool isLotterying = false;
    public Text titleText;
    public List<LotteryModel> dataArray = new List<LotteryModel>();
    LotteryModel answerModel = new LotteryModel();

    void Start()
    {
        LSReportManager.Instance().Report("lottery_draw_pop_show");
        // The close button gets its Button component added here at runtime; clicking it destroys
        // the dialog.
        transform.Find("CloseBtn").gameObject.AddComponent<Button>().onClick.AddListener(DestroySelf);
        RequestData();
    }

    public void RequestData()
    {
        MonoBaseMgr<NetworkTool>.Instance().GET<List<LotteryModel>>(
            HttpManager.URL_LOTTERY_LIST,
            null,
            (res, model) =>
            {
                // A successful response replaces the list rather than adding to it; an error only
                // logs, and the boxes stay as they were.
                dataArray.Clear();
                dataArray.AddRange(model);
                UpdateItem();
            },
            (error) =>
            {
                Debug.Log("error = " + error);
            }
        );
    }

    public void UpdateItem()
    {
        Debug.Log(dataArray.Count);
        // Prizes map to boxes by index, so any count mismatch leaves every box unchanged; for
        // example, 7 prizes and 8 boxes fills nothing.
        if (dataArray.Count != boxList.Count)
        {
            return;
        }
        for (int i = 0; i < boxList.Count; i++)
        {
            var data = dataArray[i];
            // Type 1 shows the lottery_cash sprite with the amount and unit, type 2 shows
            // lottery_red, and any other type shows lottery_music.
            if (data.type == 1)
            {
                boxList[i].transform.Find("IconImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Popup/lottery_cash");

                boxList[i].transform.Find("descText").GetComponent<Text>().text = "现金红包\n到账" + data.cashStr + data.unit;
            }
            else if (data.type == 2)
            {
                boxList[i].transform.Find("IconImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Popup/lottery_red");
                boxList[i].transform.Find("descText").GetComponent<Text>().text = "大量红包";
            }
            else
            {
                boxList[i].transform.Find("IconImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Popup/lottery_music");
                boxList[i].transform.Find("descText").GetComponent<Text>().text = "音符体力";
            }
            
        }
    }

    public void LotteryBegin()
    {
        if (isLotterying == false)
        {
            LSReportManager.Instance().Report("lottery_draw_start_icon_click");
            isLotterying = true;
            // Hiding the close button during the draw keeps the dialog from being destroyed while
            // the request or the Move coroutine is still running.
            transform.Find("CloseBtn").gameObject.SetActive(false);

            RequestLotteryResult();
        }
    }

    void RequestLotteryResult()
    {
        MonoBaseMgr<NetworkTool>.Instance().POST<LotteryModel>(
            HttpManager.URL_LOTTERY_RESULT,
            null,
            (res, model) =>
            {
                Debug.Log("id = " + model.id + " desc = " + model.desc);
                answerModel = model;

                // index is 1-based. A match at dataArray[2] gives 3, so boxes 0..2 are chosen,
                // ending on the prize. With no matching id within the boxes, no animation starts and
                // the dialog can be closed or drawn again.
                int index = 0;
                foreach (var item in dataArray)
                {
                    index++;
                    if (item.id == model.id && index <= boxList.Count)
                    {
                        ChooseIndex(index);
                        StartCoroutine(Move());
                        return;
                    }
                }
                transform.Find("CloseBtn").gameObject.SetActive(true);
                isLotterying = false;
            },
            (error) =>
            {
                Debug.Log("error = " + error);
                transform.Find("CloseBtn").gameObject.SetActive(true);
                isLotterying = false;
            }
        );
    }
    
    public void ChooseIndex(int index)
    {
        chooseBoxList.Clear();
        // This takes the first index boxes in order, so the last box lit in Move is the prize box.
        for (int i = 0; i < index; i++)
        {
            chooseBoxList.Add(boxList[i]);
        }
    }

    IEnumerator Move()
    {
        // Random.Range with ints excludes the upper bound, so 3 to 5 fast laps run; with 8 boxes,
        // each fast lap takes 0.4 s.
        int idx = UnityEngine.Random.Range(3, 6);

        for (int i = 0; i < idx; i++)
        {
            for (int j = 0; j < boxList.Count; j++)
            {
                boxList[j].transform.Find("ChooseImage").gameObject.SetActive(true);
                yield return new WaitForSeconds(0.05f);
                boxList[j].transform.Find("ChooseImage").gameObject.SetActive(false);
            }
        }

        // Two slower laps at 0.1 s per box slow the spin down before the final walk.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < boxList.Count; j++)
            {
                boxList[j].transform.Find("ChooseImage").gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                boxList[j].transform.Find("ChooseImage").gameObject.SetActive(false);
            }
        }

        // The final walk lights boxes from 0 up to the prize, 0.2 s each, with 0.5 s on the prize
        // itself.
        for (int i = 0; i < chooseBoxList.Count; i++)
        {
            chooseBoxList[i].transform.Find("ChooseImage").gameObject.SetActive(true);
            yield return new WaitForSeconds(i == chooseBoxList.Count - 1 ? 0.5f : 0.2f);
            chooseBoxList[i].transform.Find("ChooseImage").gameObject.SetActive(false);
        }

        transform.Find("CloseBtn").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.0f);
        isLotterying = false;
        // Type 1 opens PublicCycleToast with the cash amount. Types 2 and 3 open PublicRewardToast
        // in modes 2 and 1 and refresh the music or cash progress. Any other type opens
        // PublicRewardToast without filling it.
        if (answerModel.type == 1)
        {
            GameRoot.Ins.Show<PublicCycleToast>("Prefabs/UI/Popup/", "PublicCycleToast", CanvasType.PopupCanvas2, (res) =>
            {
                TxtToastModel model = new TxtToastModel();
                model.title = "恭喜获得";
                model.subTitle = "恭喜获得" + answerModel.cashStr + answerModel.unit + "\n提现机会" ;
                model.content = "";
                model.btnTxt = "去提现";
                res.ShowModel(model);
            });
        }
        else
        {
            GameRoot.Ins.Show<PublicRewardToast>("Prefabs/UI/Popup/", "PublicRewardToast", CanvasType.PopupCanvas2, (res) =>
            {
                TxtToastModel model = new TxtToastModel();
                if (answerModel.type == 2)
                {
                    model.title = "+" + answerModel.cashStr;
                    res.ShowModel(model, 2);
                    TipsMoney.Instance.ShowMusicProgress(null);
                }
                else if (answerModel.type == 3)
                {
                    model.subTitle = "+" + answerModel.cashStr + answerModel.unit;
                    res.ShowModel(model, 1);
                    TipsMoney.Instance.ShowCashProgress(null);
                }
            });
        }

        // Both broadcasts run, and the dialog destroys itself, right after the reward popup is
        // requested, without waiting for that popup to close.
        Messenger.Broadcast(MessageEventDef.HomeInfo.ToString());
        Messenger.Broadcast(MessageEventDef.UpdateRepeatCash.ToString());

        DestroySelf();
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }
}
