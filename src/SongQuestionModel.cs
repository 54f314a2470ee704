/*
 * Data holders: a wrapper whose list field is a single string, and one question with answers,
 * level and sort.
 */
using UnityEngine;

[SerializeField]
public class LSQuestionAes {
    public string list;
}


[SerializeField]
public class LSQuestionModel {
    public int id;
    public string url;
    public string correctAnswer;
    public string errorAnswer;
    public string level;
    public int sort;
}
