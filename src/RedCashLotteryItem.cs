using System;

// 分享领红包
[Serializable]
public class RedCashLotteryItem {

    //sessionId
    public string sessionId;
    // 日期时间
    public string eventTime;

    // 红包 分
    public int cash;

    /// <summary>
    /// cashStr is display text next to cash in fen. remainTime can be null, so check HasValue
    /// before using it.
    /// </summary>
    public string cashStr;
    //0可领取 . 1邀请够人了，倒计时开始哟 . 2冲刺中，
    //再+0.01元即可提现 . 3可立即提现
    public int status;

    //剩余冲刺时间 可能为null
    public int? remainTime;

    //剩余冲刺时间 总时间
    public int totalSecond;
    // 进度
    public double process;
}


// 微信进度圆形进度
[Serializable]
public class RedCashWdProcess {

    // 进度最大
    public int max;
    // 减去进度的值(转盘未参与部分进度)
    public int subNum;
    // 当前进度
    public int current;
    //描述
    public string desc;
    //提现进度
    public double wdPercentage;
}
