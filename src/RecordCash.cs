/*
 * Shows the withdrawal records fetched from URL_WD_RECORD as one line each, cloned from a hidden
 * template Text under content.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The withdrawal records: amount, state, time and activity of each.
/// </summary>
public class RecordCash : MonoBehaviour
{
    public Transform content;
    public Text itemText;

    void Start()
    {
        // The template stays hidden so only its clones appear; each clone is activated after its
        // text is set.
        itemText.gameObject.SetActive(false);
        MonoBaseMgr<NetworkTool>.Instance().GET<RecordListModel>(HttpManager.URL_WD_RECORD, null, (string res, RecordListModel model) =>
        {
            foreach (RecordListItem item in model.list)
            {
                Text line = Instantiate(itemText, content);
                // For example cashStr "1.5" with status 3 gives "1.5元 已成功 " followed by time and
                // desc; an unknown status leaves an empty word between two spaces.
                line.text = item.cashStr + "元 " + StatusText(item.status) + " " + item.wdTime + " " + item.desc;
                line.gameObject.SetActive(true);
            }
        }, (string error) =>
        {
            Debug.Log(error);
        });
    }

    // 提现状态(1提现中,2已失败，3已成功)
    string StatusText(int status)
    {
        switch (status)
        {
            case 1: return "提现中";
            case 2: return "已失败";
            case 3: return "已成功";
        }
        return "";
    }

    public void ExitAction()
    {
        GameRoot.Ins.Hide(gameObject);
    }
}
