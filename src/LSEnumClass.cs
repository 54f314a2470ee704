/// <summary>
/// Holds CanvasType, which GameRoot.GetCanvasTrans maps to canvases, plus the message-event and
/// answer-side enums.
/// </summary>
public class LSEnumClass {}

public enum CanvasType
{
    MainCanvas0 = 0,
    ExtraCanvas1 = 1,
    PopupCanvas2 = 2,
    TipsCanvas10 = 10
}

public enum MessageEventDef
{
    HomeInfo,
    ReloadHomeInfo,
    ScrollMainRloadModel,
    SevenReceice,
    GodCashList,
    UpdateRepeatCash
}

public enum AnswerMode
{
    AnswerLeft,
    AnswerRight
}
