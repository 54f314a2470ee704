using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public class SevenModel {
    public List<SevenItemModel> list;
    //裁剪后的每日任务进度
    public int currentProcess;

    //裁剪后的每日任务目标
    public int targetProcess;
}

/// <summary>
/// Holds progress before trimming; SevenModel holds the trimmed values.
/// </summary>
[SerializeField]
public class SevenDataModel {
    public List<SevenTitleModel> dayList;

    public List<List<SevenItemModel>> taskList;

    //裁剪前当前进度
    public int currentProcess;

    //裁剪前总的进度
    public int targetProcess;

    //距离零点的剩余秒数
    public int countDownSecond;
}

[SerializeField]
public class SevenTitleModel {
    public int day;

    /// <summary>
    /// status and receive are separate flags: a day can be 1 (completed) yet 0 (not received).
    /// </summary>
    public int status; //0未完成 . 1已完成

    public int receive; //. 0未领取 . 1已领取

}

/// <summary>
/// With sub-goals, show targetNum divided by 2: a stored 10 shows as 5. upStatus 0 means done, the
/// opposite of status.
/// </summary>
[SerializeField]
public class SevenItemModel {
    // 7日任务列表
    // 任务ID
    public int id;
    // 任务标题
    public string title;
    /// <summary>
    /// （1. 如果有子目标，填子目标累计完成限制次数，展示时要除2
    //2. 如果没有子目标，填完成总次数，展示时直接展示这个值）
    /// </summary>
    public int targetNum;
    //已完成
    public int completedNum;
    //0未完成 . 1已完成
    public int status;

    //已完成升级 . 0已完成升级 . 1未完成升级
    public int upStatus;

    //1我听过 . 2我会唱
    public int reference;
    // 完成的子目标
    public int processNum;

    public int day;
    // 7日任务 签到图标路径
    public string iconUrl;
}
