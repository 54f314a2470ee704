/*
 * Shapes of the lottery and group-chat answers; RedCashLottery pairs the withdrawal progress with
 * its item list, and RedGroup_item shows a RedGroupModel's nickName and content.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RedCashLottery {
    public RedCashWdProcess wdProcess;
    public List<RedCashLotteryItem> list;
}

[Serializable]
public class LotteryModel {
    public int id;
    //1现金 . 2红包 . 3音符
    public int type;
    public string cashStr;
    public string unit;
    public string desc;
}

// 红包群消息
[Serializable]
public class RedGroupModel {
    //1文字 . 2红包
    public int type;
    public string nickName;
    public string content;
}
