/*
 * Shows a seven-day task panel. RequestData fetches the model, and SetupUI rebuilds one title
 * button per day plus the task list for the selected day. Update counts the remaining time down,
 * shown as days, hours and minutes. Ins holds the most recently awakened instance, and a
 * SevenReceice message fetches again while keeping the chosen day.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SevenCash : MonoBehaviour
{
    /// <summary>
    /// Seconds left. The default of 60 is replaced by countDownSecond when data arrives.
    /// </summary>
    public int showTime = 60;
    public Transform scrollContent;
    public Transform titleContent;
    private SevenCash_Item scrollItem;
    private SevenTitle_Item titleItem;
    private SevenDataModel dataModel;
    public Image progress;
    public Text progressTxt;
    public Text dayTxt, hourTxt, minuteTxt;

    /// <summary>
    /// Day number of the selected tab, 0 until one is chosen. It survives later fetches, and
    /// SetupUI turns it into a taskList index as selectDay - 1.
    /// </summary>
    [HideInInspector]
    public int selectDay;
    public static SevenCash Ins;
    private float timer;
    void Awake(){
        Ins = this;
    }
    void Start()
    {
       RequestData();
       Messenger.AddListener(MessageEventDef.SevenReceice.ToString(),RequestData);
       BaseMgr<LSReportManager>.Instance().Report("sevenday_popup_show");
    }

    public void RequestData()
    {
        MonoBaseMgr<NetworkTool>.Instance().GET<SevenDataModel>(HttpManager.URL_SEVEN_LIST_V2, null,
        (string res, SevenDataModel model) =>
        {
            SetupUI(model);
        },
        (string error) =>
        {
            Debug.Log(error);
        });
    }

    /// <summary>
    /// set show time
    /// </summary>
    public void SetupUI(SevenDataModel model){
        dataModel = model;
        showTime = model.countDownSecond;
        ShowTimeAction();
        titleItem = Resources.Load<SevenTitle_Item>("Prefabs/UI/Sub/SevenTitle_Item");
        
        // The cast makes this a float division, for example 3 of 10 fills 0.3.
        progress.fillAmount = (float)model.currentProcess / model.targetProcess;
        progressTxt.text = model.currentProcess + "/" + model.targetProcess;

        // Destroy is deferred to the end of the frame, so clearing by index does not shift the
        // remaining children.
        for (int i = 0; i < titleContent.childCount; i++)
        {
            Destroy(titleContent.GetChild(i).gameObject);
        }

        for (int i = 0; i < model.dayList.Count; i++)
        {
            // Only days with status 1 pick a task list. The first such day sets selectDay when
            // none is chosen, and each later status-1 day rebuilds the list for the stored day.
            if(model.dayList[i].status == 1){
                if(selectDay == 0){
                    selectDay = model.dayList[i].day;
                    Debug.Log("selectDay1 = " + selectDay);
                    SetsubView(i);
                }else{
                     SetsubView(selectDay -1);
                     Debug.Log("selectDay2 = " + selectDay);
                }
            }
           SevenTitle_Item item = Instantiate<SevenTitle_Item>(titleItem,titleContent);
           item.name = "item" + i;
           item.Init(model.dayList[i]);
           item.ClickCallBack((res) =>{
               ClickTitleItems(res);
           });
        }
    }

    public void ClickTitleItems(SevenTitleModel res){
        Debug.Log(res.day);
        selectDay = res.day;
        for (int i = 0; i < titleContent.childCount; i++)
        {
            // Title children are matched to dayList by position, in the order SetupUI created
            // them. Every item is re-initialized so the old selection is cleared.
            SevenTitleModel sevenTitleModel = dataModel.dayList[i];
            SevenTitle_Item child = titleContent.GetChild(i).GetComponent<SevenTitle_Item>();
            child.Init(sevenTitleModel);
            if(sevenTitleModel.day == res.day){
                child.SelectedButton(); 
                SetsubView(i);
            }
        }
   }

    public void SetsubView(int idx){
        
        for (int i = 0; i < scrollContent.childCount; i++)
        {
            Destroy(scrollContent.GetChild(i).gameObject);
        }
        scrollItem = Resources.Load<SevenCash_Item>("Prefabs/UI/Sub/SevenCash_Item");
        List<SevenItemModel> sevenItems = dataModel.taskList[idx];
        for (int i = 0; i < sevenItems.Count; i++)
        {
           SevenCash_Item item = Instantiate<SevenCash_Item>(scrollItem,scrollContent);
           item.name = "item" + i;
           item.Init(sevenItems[i]);
           // A tapped task whose reference is 0 or 6 destroys the panel, and other tasks leave it
           // open.
           item.ClickCallBack(delegate(SevenItemModel res) {
              if(res.reference == 0 || res.reference == 6){
                  Destroy(gameObject);
              }
            });
        }
    }


    void Update(){
        // The countdown stops at 0. The last shown values then remain, because ShowTimeAction
        // writes only for positive times.
        if(showTime == 0){
            return;
        }
        timer += Time.deltaTime;
        if(timer >= 1f){
            showTime--;
            timer = 0;
            ShowTimeAction();
        }
    }

    void ShowTimeAction(){
        // Example: 90061 seconds is 25 hours, giving day 1 and hour 1, and 1501 minutes, giving
        // minute 1. Seconds are not shown.
        int day = showTime / 3600 / 24;
        int hour = (showTime / 3600) % 24;
        int minute = (showTime / 60) % 60;
        if(showTime > 0){
            dayTxt.text = day.ToString();
            hourTxt.text = hour.ToString();
            minuteTxt.text = minute.ToString();
        }
    }

    public void CashAction(){
        BaseMgr<LSReportManager>.Instance().Report("sevenday_vx_click");
        Debug.Log("提现");
        if(dataModel != null){
            // Only a shortfall gives feedback, for example 7 of 10 shows a gap of 3. At or above
            // the target nothing happens.
            int diff = dataModel.targetProcess - dataModel.currentProcess;
            if(diff > 0){
                GameRoot.Ins.ShowToast("还差"+ diff +"进度可提现");
            }
        }
    }


    public void ExitAction(){
        GameRoot.Ins.Hide(gameObject);
    }
}
