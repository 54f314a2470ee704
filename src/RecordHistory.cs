/*
 * Fetches the answer records and writes one heading line per day, then one line per song of that
 * day, each cloned from a hidden template Text under content.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The answer history: each day's songs, with the right answer and whether it was guessed.
/// </summary>
public class RecordHistory : MonoBehaviour
{
    public Transform content;
    public Text itemText;

    void Start()
    {
        itemText.gameObject.SetActive(false);
        MonoBaseMgr<NetworkTool>.Instance().GET<List<RecordHistoryModel>>(HttpManager.URL_ANSWER_RECORD, null, (string res, List<RecordHistoryModel> list) =>
        {
            foreach (RecordHistoryModel day in list)
            {
                AddLine("第" + day.userDays + "天 答题" + day.size + "个");
                // songRecords is itself JSON text inside the reply, so it is parsed a second time
                // here; a malformed one throws inside the success callback and stops the remaining
                // lines.
                foreach (RecordHistoryList song in JsonMapper.ToObject<List<RecordHistoryList>>(day.songRecords))
                {
                    // Only correct equal to 1 reads as a right guess; any other value shows as
                    // wrong.
                    AddLine(song.correctAnswer + (song.correct == 1 ? " 答对" : " 答错"));
                }
            }
        }, (string error) =>
        {
            Debug.Log(error);
        });
    }

    void AddLine(string str)
    {
        Text line = Instantiate(itemText, content);
        line.text = str;
        line.gameObject.SetActive(true);
    }

    public void ExitAction()
    {
        GameRoot.Ins.Hide(gameObject);
    }
}
