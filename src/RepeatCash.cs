/*
 * Drives a withdrawal panel from two requests that UpdateData always sends together. The lottery
 * request fills a progress bar, a turntable button and a countdown for the first pending cash
 * chance. The balance request rebuilds a list of amount cells. Tapping a cell stores it in
 * balanceItem and redraws a segmented progress area through UpdateLayoutProgress, and
 * BalanceWdAction acts on that selection. Update steps the countdown once per second and destroys
 * the panel when it reaches zero, and any UpdateRepeatCash message sends both requests again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RepeatCash : MonoBehaviour
{
    public Transform titleImage;
    public Text repeatTitle;
    public Image repeatProgressBg;
    public Image repeatProgress;
    public Image repeatBtn;
    public GameObject timeObject;
    public Text timeTitle;
    public Image timeBtn;
    public Text balanceMoney;
    public Image balanceBtn;
    public Transform balanceParent;
    public Repeat_Cash_Item repeatCash_Item;
    /// <summary>
    /// Copy of the template cell made in SetupSubView. Every list row is cloned from this copy
    /// because the template itself is destroyed.
    /// </summary>
    [HideInInspector]
    public Repeat_Cash_Item cellItem;
    public Image cashBtn;
    public Text cashTitle;

    public Text cashDescTitle;
    public Image cashProgressBg;
    public Image cashProgressLeft;
    public Image cashProgressCenter;
    public Image cashProgressRight;
    public Image cashProgressAll;
    public Text cashProgressTitle;
    public Image cashArrow1;
    public Image cashArrow2;
    public Image cashArrow3;
    public GameObject line1;
    public GameObject line2;
    /// <summary>
    /// The currently selected amount, null until the first balance response. Each rebuild sets it
    /// to the first list entry, and a cell tap replaces it.
    /// </summary>
    private BalanceItem balanceItem;
    private RedCashLottery redCashLottery;
    private RedCashLotteryItem redCashLotteryItem;

    public GameObject repeatHand;
    public GameObject cashHand;
    /// <summary>
    /// Seconds left on the first lottery item, 0 when the server sends none. timer collects frame
    /// time so the countdown steps once per full second.
    /// </summary>
    private int remainTime;
    private float timer;
    // Start is called before the first frame update
    void Start()
    {
        SetupSubView();
        // The listener is registered before the first fetch, so any later UpdateRepeatCash message
        // sends both requests again.
        Messenger.AddListener(MessageEventDef.UpdateRepeatCash.ToString(),UpdateData);
        UpdateData();
        BaseMgr<LSReportManager>.Instance().Report("withdraw_page_show");

        // An instant move to x - 5, then a 0.5 s move to the x read at the second call, makes the
        // title slide in.
        titleImage.DOMoveX(titleImage.position.x - 5, 0);
        titleImage.DOMoveX(titleImage.position.x, 0.5f);
        // The hand hint stays hidden until RequestMyLottery finds wdPercentage at 1 or more.
        repeatHand.SetActive(false);
    }

    private void UpdateData(){
        RequestMyLottery();
        RequestBalanceList(); 
    }

    public void SetupSubView(){
        // The template is cloned and then destroyed so it does not remain in balanceParent as a
        // visible row.
        cellItem = Instantiate(repeatCash_Item).GetComponent<Repeat_Cash_Item>();
        Destroy(repeatCash_Item.gameObject);
        timeObject.SetActive(false);
        cashArrow1.gameObject.SetActive(false);
        cashArrow2.gameObject.SetActive(false);
        cashArrow3.gameObject.SetActive(false);
    }

    void Update(){

        timer += Time.deltaTime;

        // The countdown runs only while remainTime is positive, so it stays idle when there is no
        // lottery item. Example: 125 steps to 124, which gives minute 2 and second 4, shown as
        // 02:04 by the two-digit format.
        if(timer >= 1f && remainTime > 0){
            timer = 0;
            remainTime--;
            int minute = remainTime / 60;
            float second = (remainTime % 60);
            // Both parts are zero only when remainTime has just reached 0 (for example, stepping
            // down from 1), and the panel is then destroyed.
            if(minute <= 0 && second <= 0){
                 Destroy(gameObject);
                 return;
            }
            // Status 1 and status 2 reuse the wording built in RequestMyLottery. Any other status
            // leaves the text unchanged.
            if(redCashLotteryItem.status == 1){
                timeTitle.text = "本次提现机会即将失效，剩余<color=#D3425A>" + string.Format("{00:00}", minute) + ":" + string.Format("{00:00}", second) + "</color>";
            }else if(redCashLotteryItem.status == 2){
                timeTitle.text = "可以提现" + redCashLotteryItem.cashStr + "元，<color=#D3425A>" + string.Format("{00:00}", minute) + ":" + string.Format("{00:00}", second) + "</color>后消失";
            }
        }
    }

    public void RequestMyLottery()
    {
        // Failures are only logged, so the previous display stays as it was.
        MonoBaseMgr<NetworkTool>.Instance().GET<RedCashLottery>(HttpManager.URL_MY_LOTTERY, null,
        (string res, RedCashLottery model) =>
        {
            redCashLottery = model;
            if(model.wdProcess != null){
                RedCashWdProcess wdProcess = redCashLottery.wdProcess;
                repeatTitle.text = wdProcess.desc;
                // wdPercentage is used directly as a 0 to 1 fill. At 1 or more the button gets the
                // cash_can_cash sprite and the hand appears, and RepeatCashAction uses the same
                // threshold.
                repeatProgress.fillAmount = (float)wdProcess.wdPercentage;
                if(wdProcess.wdPercentage >= 1){
                    repeatBtn.sprite = Resources.Load<Sprite>("Images/Popup/cash_can_cash");
                    repeatHand.SetActive(true);
                }else{
                    repeatBtn.sprite = Resources.Load<Sprite>("Images/Popup/cash_go_caige");
                    repeatHand.SetActive(false);
                }
            }
            if(model.list != null && model.list.Count > 0){
                // Only the first list entry drives the countdown, and its seconds restart the
                // Update countdown from this value.
                RedCashLotteryItem item = model.list[0];
                redCashLotteryItem = item;
                remainTime = item.remainTime ?? 0;
                int minute = remainTime / 60;
                float second = (remainTime % 60);
                // Only status 2 shows timeObject. Any other status still writes the expiry wording
                // into the hidden text.
                if(item.status == 2){
                    timeObject.SetActive(true);
                    timeTitle.text = "可以提现" + item.cashStr + "元，<color=#D3425A>" + string.Format("{00:00}", minute) + ":" + string.Format("{00:00}", second) + "</color>后消失"; 
                }else{
                   timeObject.SetActive(false); 
                   timeTitle.text = "本次提现机会即将失效，剩余<color=#D3425A>" + string.Format("{00:00}", minute) + ":" + string.Format("{00:00}", second) + "</color>";
                }
            }else{
                timeObject.SetActive(false); 
            }
        },
        (string error) =>
        {
            Debug.Log(error);
        });
    }

    /// <summary>
    /// Does nothing until a response with wdProcess has arrived. At 100 percent it opens the
    /// LotteryVc popup. Below that it shows the progress description and closes the panel half a
    /// second later through GoToHome.
    /// </summary>
    public void RepeatCashAction(){
        if(redCashLottery != null && redCashLottery.wdProcess != null){
            if(redCashLottery.wdProcess.wdPercentage >= 1){
                Debug.Log("调起转盘");
                GameRoot.Ins.Show("Prefabs/UI/Popup/", "LotteryVc", CanvasType.PopupCanvas2);
            }else{
                GameRoot.Ins.ShowToast(redCashLottery.wdProcess.desc);
                StartCoroutine(GoToHome());
            }
        }
    }

    IEnumerator GoToHome(){
        yield return new WaitForSeconds(0.5f);
        ExitAction();
    }

    /// <summary>
    /// Withdraws the first lottery item by its sessionId. It then shows the server message and
    /// sends both requests again so the countdown and the balance reflect the result.
    /// </summary>
    public void TimeCashAction(){
        if(redCashLotteryItem == null){
            return;
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["sessionId"] = redCashLotteryItem.sessionId;

        MonoBaseMgr<NetworkTool>.Instance().POST<BaseStateModel>(HttpManager.URL_LOTTERY_WD, data,
        (string res, BaseStateModel model) =>
        {
            GameRoot.Ins.ShowToast(model.msg);
            UpdateData();
        },
        (string error) =>
        {
            Debug.Log(error);
        });
    }

     public void RequestBalanceList()
    {
        MonoBaseMgr<NetworkTool>.Instance().GET<BalanceModel>(HttpManager.URL_BALANCE_LIST, null,
        (string res, BalanceModel model) =>
        {
            UpdateList(model);
        },
        (string error) =>
        {
            Debug.Log(error);
        });
    }

    void UpdateList(BalanceModel model){
        balanceMoney.text = model.balance + "元";
        // Only Repeat_Cash_Item rows are removed, and other children of balanceParent stay.
        // Destroy takes effect at the end of the frame, so UpdateUI waits briefly before adding
        // new rows.
        foreach(Transform child in balanceParent){
            if(child.GetComponent<Repeat_Cash_Item>() != null){
               Destroy(child.gameObject);
            }
        }
        StartCoroutine(UpdateUI(model));
    }

    IEnumerator UpdateUI(BalanceModel model){
        yield return new WaitForSeconds(0.01f);
        int idx = 0;
        // Each model stores its position in idx, which later code uses to tell the first entry
        // apart. The first entry becomes the default selection, so BalanceWdAction works without a
        // tap.
        foreach (BalanceItem item in model.wdList)
        {
            Repeat_Cash_Item cell = Instantiate(cellItem,balanceParent).GetComponent<Repeat_Cash_Item>();
            item.idx = idx;
            cell.Init(item);
            cell.gameObject.SetActive(true);
            if(idx == 0){
                balanceItem = item;
                UpdateLayoutProgress(item);
            }
            // On a tap, the tapped model becomes balanceItem and the progress area is redrawn.
            // Every other row is reset to its normal image, and the tapped row is highlighted only
            // when it is not the first entry. Rows are matched to the model by reference.
            cell.CallbackAction((res) =>{
                balanceItem = res;
                UpdateLayoutProgress(res);
                for (int i = 0; i < balanceParent.childCount; i++)
                {
                    Repeat_Cash_Item child = balanceParent.GetChild(i).GetComponent<Repeat_Cash_Item>(); 
                    if(child.model == res){
                        if(res.idx != 0){
                            child.selImage.gameObject.SetActive(true);
                            child.normalImage.gameObject.SetActive(false);
                        }
                        
                    }else{
                        child.selImage.gameObject.SetActive(false);
                        child.normalImage.gameObject.SetActive(true);
                    }
                }
            });
            idx++;
        }
    }

    public void BalanceWdAction(){
        // There is no selection until the balance list has loaded.
        if(balanceItem == null){
            GameRoot.Ins.ShowToast("请选择金额");
            return;
        }
        // The first entry posts no withdrawal. It reports a click, opens the GodCash popup and
        // destroys this panel.
        if(balanceItem.idx == 0){
            BaseMgr<LSReportManager>.Instance().Report("withdrawal_songgod_icon_click");
            GameRoot.Ins.Show("Prefabs/UI/Main/", "GodCash", CanvasType.PopupCanvas2);
             
            Destroy(gameObject);
            return;
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        // Other entries post their id. The toast shows the server message, but neither list is
        // requested again here.
        data["id"] = balanceItem.id;

        MonoBaseMgr<NetworkTool>.Instance().POST<BaseStateModel>(HttpManager.URL_BALANCE_WD, data,
        (string res, BaseStateModel model) =>
        {
            GameRoot.Ins.ShowToast(model.msg);
        },
        (string error) =>
        {
            Debug.Log(error);
        });
    }

    private void UpdateLayoutProgress(BalanceItem model){
        // Without ext, the previous progress display is left as it is.
        if(model.ext == null){
            return;
        }
        cashTitle.text = model.ext.title;
        cashDescTitle.text = model.ext.desc;
        // allProcess is shown as a percentage, for example 0.75 gives 75%.
        cashProgressTitle.text = (model.ext.allProcess * 100).ToString() + "%";
        cashProgressLeft.fillAmount = (float)model.ext.process;
        cashProgressCenter.fillAmount = (float)model.ext.process1;
        cashProgressRight.fillAmount = (float)model.ext.process2;
        // The combined bar starts empty and is filled only for the first entry below. Other
        // entries use the three segment fills set above.
        cashProgressAll.fillAmount = 0;

        if(model.idx==0){
            cashBtn.sprite = Resources.Load<Sprite>("Images/Popup/cash_red_cash");
        }else{
            cashBtn.sprite = Resources.Load<Sprite>("Images/Popup/cash_green_cash");
        }
        // A negative process hides the whole progress area. Otherwise each arrow shows when its
        // segment is full: process 1, process1 0.4 and process2 0 show only the first arrow.
        if(model.ext.process >= 0){
            cashProgressBg.gameObject.SetActive(true);
            cashArrow1.gameObject.SetActive(false);
            cashArrow2.gameObject.SetActive(false);
            cashArrow3.gameObject.SetActive(false);
            
            if(model.ext.process >= 1){
                cashArrow1.gameObject.SetActive(true);
            }
            if(model.ext.process1 >= 1){
                cashArrow2.gameObject.SetActive(true);
            }
            if(model.ext.process2 >= 1){
                cashArrow3.gameObject.SetActive(true);
            }
            // The first entry uses one combined bar instead of segments. All arrows and both
            // divider lines are hidden, and only the third arrow comes back once process reaches
            // 1.
            if(model.idx == 0){
                cashProgressAll.fillAmount = (float)model.ext.process;
                cashArrow1.gameObject.SetActive(false);
                cashArrow2.gameObject.SetActive(false);
                cashArrow3.gameObject.SetActive(false);

                if(model.ext.process >= 1){
                    cashArrow3.gameObject.SetActive(true);
                }
                line1.SetActive(false);
                line2.SetActive(false);
            }else{
                line1.SetActive(true);
                line2.SetActive(true);
            }
            
        }else{
            cashProgressBg.gameObject.SetActive(false);
        }
        
    }

    public void RecordCashAction(){
        Debug.Log("111");
        // Reports the click before opening the RecordCash popup.
        BaseMgr<LSReportManager>.Instance().Report("withdrawal_record_icon_click");
        GameRoot.Ins.Show("Prefabs/UI/Popup/", "RecordCash", CanvasType.PopupCanvas2);
    }

    /// <summary>
    /// Hides the panel through GameRoot instead of destroying it, unlike countdown expiry and the
    /// first-entry withdrawal.
    /// </summary>
    public void ExitAction(){
        GameRoot.Ins.Hide(gameObject);
    }
}
