/*
 * Runs a timed feed of messages. The first server batch is drawn at once and a second request is
 * scheduled three seconds later, while every later batch is only buffered in lists. A per-second
 * countdown in Update then moves one buffered message onto the screen every 3 or 4 seconds and
 * fetches more when the buffer runs low. Closing runs the optional callback before hiding the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedGroupCenter : MonoBehaviour
{
    public RedGroup_item txtItem;
    public RedGroup_item imgItem;

    public Scrollbar scrollBar;

    List<RedGroupModel> lists = new List<RedGroupModel>();
    List<RedGroupModel> tempList = new List<RedGroupModel>();

    int requestCount = 0;

    private int countDownSecond;

    float timer = 0;

    public System.Action callback;

    void Awake()
    {
        // Random.Range with integers excludes the maximum, so the delay is 3 or 4 seconds.
        countDownSecond = Random.Range(3, 5);
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= 1)
        {
            timer = 0;

            countDownSecond--;

            if (countDownSecond <= 0)
            {
                countDownSecond = Random.Range(3, 5);
                AddListAction();
            }
        }
    }

    void Start ()
    {
        txtItem.gameObject.SetActive(false);
        imgItem.gameObject.SetActive(false);

        transform.Find("BgImage/CloseBtn").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            ExitAction();
        });

        RequestListData();

        BaseMgr<LSReportManager>.Instance().Report("vxgroup_page_show");
    }

    public void CallBackAction(System.Action callback)
    {
        this.callback = callback;
    }

    void ExitAction()
    {
        if (callback != null)
        {
            callback();
        }

        GameRoot.Ins.Hide(this.gameObject);
    }

    public void RequestListData()
    {
        MonoBaseMgr<NetworkTool>.Instance().GET<List<RedGroupModel>>(HttpManager.URL_RED_GROUP, null, (res, list) =>
        {
            // requestCount separates the first reply, which is drawn immediately, from later
            // replies, which only fill the buffer.
            requestCount++;

            if (requestCount > 1)
            {
                lists.AddRange(list);
            }
            else
            {
                SetupSubUI(list);

                StartCoroutine(AgainRequestData(3f));
            }
        }, (error) =>
        {

        });
    }

    public void AddListAction()
    {
        // With four or fewer buffered items this tick only fetches more, so at least five must be
        // buffered before one is shown.
        if (lists.Count <= 4)
        {
            RequestListData();
            return;
        }

        // Takes the last buffered item; tempList holds only that item while it is drawn, and
        // RemoveAt(0) empties it again.
        RedGroupModel temp = lists[lists.Count - 1];

        tempList.Add(temp);
        lists.Remove(temp);

        SetupSubUI(tempList);
        
        tempList.RemoveAt(0);

        StartCoroutine(SetupScrollBar(0f));
    }

    IEnumerator AgainRequestData(float val)
    {
        yield return new WaitForSeconds(val);

        RequestListData();
    }
    
    void SetupSubUI(List<RedGroupModel> list)
    {
        foreach (var item in list)
        {
            // Type 1 uses the text row template and type 2 the image template; any other type is
            // skipped.
            if (item.type == 1)
            {
                RedGroup_item txtItem = Instantiate(this.txtItem, this.txtItem.transform.parent).GetComponent<RedGroup_item>();
                txtItem.Init(item);
                txtItem.gameObject.SetActive(true);
            }
            else if (item.type == 2)
            {
                RedGroup_item imgItem = Instantiate(this.imgItem, this.imgItem.transform.parent).GetComponent<RedGroup_item>();
                imgItem.Init(item);
                imgItem.gameObject.SetActive(true);
            }
        }

        // Only the first batch resets the scrollbar here; AddListAction resets it itself for later
        // items.
        if (requestCount <= 1)
        {
            StartCoroutine(SetupScrollBar(0f));
        }
    }

    IEnumerator SetupScrollBar(float val)
    {
        yield return new WaitForSeconds(0.5f);

        scrollBar.value = val;
    }
    
    public void ToastAction()
    {
        GameRoot.Ins.ShowToast("领取16个红包，即可参与发言\n赶快去参与吧");
    }
}
