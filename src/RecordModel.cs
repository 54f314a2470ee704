/*
 * Data holders: a per-day history summary with songRecords kept as a raw string, and one
 * answered-question record.
 */
using System;
using LitJson;
using UnityEngine;

[Serializable]
public class RecordHistoryModel {

    public int userDays;
    //该日答题个数
    public int size;
    public string songRecords;
}


[SerializeField]
public class RecordHistoryList {
    public int id;
    public string url;
    public string correctAnswer;
    public string errorAnswer;
    public int correct;
    public int questionId;
}
