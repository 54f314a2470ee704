/// <summary>
/// Endpoint paths of the game server. NetworkTool builds each request URL as
/// ConfigConstant.Instance.ServerUrl followed by one of these, so they stay relative and start with
/// a slash; with GAME_SERVER_URL unset, URL_HOME_INFO becomes the default local address followed by
/// /api/homeInfo. GET appends any query after the path, while POST sends its fields as a form body
/// to the same kind of URL.
/// </summary>
public class HttpManager
{
    public const string URL_HOME_INFO = "/api/homeInfo";
    public const string URL_QUESTION_LIST = "/api/questionList";
    public const string URL_REPORT = "/api/report";
    public const string URL_GAME_REPORT = "/api/gameReport";
    public const string URL_EVENT_KEY_REPORT = "/api/eventKeyReport";
    public const string URL_ANSWER_RECORD = "/api/answerRecord";
    public const string URL_WD_RECORD = "/api/wdRecord";

    public const string URL_CAIGE_CONFIG = "/api/config";
    public const string URL_CAIGE_ANSWER = "/api/answer";
    public const string URL_MUL_RED_RECEIVE = "/api/mulRedReceive";
    public const string URL_FU_HUO = "/api/fuHuo";
    public const string URL_INCR_STRENGTH = "/api/incrStrength";
    public const string URL_TASK_INFO = "/api/taskInfo";
    public const string URL_TASK_RECEIVE = "/api/taskReceive";
    public const string URL_WX_SHARE = "/api/wxShare";
    public const string URL_RED_GROUP = "/api/redGroup";
    public const string URL_CAISHEN_LIST = "/api/caishenList";
    public const string URL_MY_LOTTERY = "/api/myLottery";
    public const string URL_LOTTERY_WD = "/api/lotteryWd";
    public const string URL_LOTTERY_LIST = "/api/lotteryList";
    public const string URL_LOTTERY_RESULT = "/api/lotteryResult";
    public const string URL_BALANCE_LIST = "/api/balanceList";
    public const string URL_BALANCE_WD = "/api/balanceWd";
    public const string URL_SEVEN_LIST_V2 = "/api/sevenListV2";
}
