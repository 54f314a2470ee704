/*
 * Serializable shapes that the game server's JSON answers are read into; NetworkTool parses every
 * reply as Response<T> and hands data on to the caller only when code is 0.
 */
using System;

/// <summary>
/// Every answer of the server: code 0 is success, any other code carries its message.
/// </summary>
[Serializable]
public class Response<T> {
    public int code;
    public string message;
    /// <summary>
    /// Read from the reply's data member; NetworkTool passes it to success only on code 0, so it is
    /// not read on a failed reply.
    /// </summary>
    public T data;
}

[Serializable]
public class BaseModel {
}

[Serializable]
public class BaseStateModel {
    public string msg;
}

[Serializable]
public class VideoResultModel {
    //提现进度 0..1
    public double totalProcess;
    public string msg;
    public int caishenLevel;
    public int caishenNextLevel;
}

[Serializable]
public class TxtToastModel {
    public string title;
    public string subTitle;
    public string content;
    public string btnTxt;
}

[Serializable]
public class AnswerModel {
    public bool correct;
    public string rewardStr;
    public string multipleSid;
}

[Serializable]
public class GameConfig {
    public GameConfigModel songConfig;
}

[Serializable]
public class GameConfigModel {
    //插屏广告间隔秒数
    public int screenAd;
    //答对几题强制视频
    public int adPop;
    public string shareUrl;
}
