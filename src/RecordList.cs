/*
 * Serializable wrapper around a list of record items, each with cash text, status code, time, type
 * and activity description.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RecordListModel {
    public List<RecordListItem>
        list;
}

[Serializable]
public class RecordListItem {

    //1现金且可以提现 , 2现金且不可提现 , 3不可提现 , 0可提现
    public string cashStr;

    // 提现状态(1提现中,2已失败，3已成功)
    public int status;

    //提现时间
    public string wdTime;
    public string type;

    // 活动名称
    public string desc;
}
