/*
 * Covers the popups that move or animate: the lottery wheel with its prize, a lottery list that
 * does not match the boxes, the seven-day task page, the notice toasts, the network error tip, the
 * level badge on the floating bubble and the background drift. The tests open popups straight
 * through root.Show, call their handlers, and let time pass with Run or Until before they read
 * texts and counts under the canvases.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The lottery, the seven-day tasks, the notices, the badge and the effects.
public class EffectTests : Scene
{
    [Fact]
    public void TheLotteryFillsItsBoxesAndLandsOnThePrize()
    {
        StartHome();
        root.Show("Prefabs/UI/Popup/", "LotteryVc");
        // Waits until the eighth box, boxList7, is filled, so that all boxes from boxList0 on can
        // be read.
        Until(() => Text("popupCanvas/LotteryVc/boxList7/descText") != null);
        Assert.Equal("现金红包\n到账0.30元", Text("popupCanvas/LotteryVc/boxList0/descText"));
        Assert.Equal("音符体力", Text("popupCanvas/LotteryVc/boxList1/descText"));
        Assert.Equal("大量红包", Text("popupCanvas/LotteryVc/boxList3/descText"));
        // The close button is hidden while the draw runs, so the player cannot leave in the middle
        // of it.
        Popup<LotteryVc>().LotteryBegin();
        Assert.False(Shown("popupCanvas/LotteryVc/CloseBtn"));
        // Once three boxes have been chosen, 4.6 more seconds let the highlight land and the prize
        // toast open.
        Until(() => Popup<LotteryVc>().chooseBoxList.Count == 3);
        Run(4.6f);
        Assert.Equal("恭喜获得0.50元\n提现机会", Text("popupCanvas/PublicCycleToast/desc"));
        Run(0.1f);
        // The lottery closes after the prize, and homeInfo is fetched again, so at least two GETs
        // are counted.
        Assert.Null(Popup<LotteryVc>());
        Assert.True(Received("GET /api/homeInfo") >= 2);
    }

    [Fact]
    public void ALotteryListThatDiffersFromTheBoxesFillsNone()
    {
        // A one-item list does not match the box count, so no box gets filled; the test waits for
        // the log line that holds only the count 1.
        StartHome("lotteryList", "[{\"id\": 1, \"type\": 1, \"cashStr\": \"1\", \"unit\": \"元\"}]");
        root.Show("Prefabs/UI/Popup/", "LotteryVc");
        Until(() => Logged("\n1\n"));
        Assert.Null(Text("popupCanvas/LotteryVc/boxList0/descText"));
        // A draw on the unfilled boxes still posts a result and brings the close button back, and
        // a second draw posts again.
        Popup<LotteryVc>().LotteryBegin();
        Until(() => Shown("popupCanvas/LotteryVc/CloseBtn"));
        Popup<LotteryVc>().LotteryBegin();
        Until(() => Received("POST /api/lotteryResult") == 2);
    }

    [Fact]
    public void TheSevenDayTasksShowEachDayAndTheCashButtonNeedsFullProgress()
    {
        StartHome();
        root.Show("Prefabs/UI/Main/", "SevenCash");
        // Progress 2/7 means the page has loaded; the title row holds one item for each of the
        // seven days.
        Until(() => Text("popupCanvas/SevenCash/progressTxt") == "2/7");
        Assert.Equal(7, Get<Transform>("popupCanvas/SevenCash/titleContent").childCount);
        Assert.Equal("答对10首歌", Text("popupCanvas/SevenCash/scrollContent/item0/titleText"));
        // Choosing the second day refills the task list, and its first task then reads 2/2.
        Get<SevenTitle_Item>("popupCanvas/SevenCash/titleContent/item1").ClickAction();
        Run(0.05f);
        Assert.Equal("2/2", Text("popupCanvas/SevenCash/scrollContent/item0/progressText"));
        // Cashing at 2 of 7 is refused, and the tip names the 7 − 2 = 5 points still missing.
        Popup<SevenCash>().CashAction();
        Assert.Equal("还差5进度可提现", Toast);
        // The first task of the second day leaves the page open, while the first task of the third
        // day closes it.
        Get<SevenCash_Item>("popupCanvas/SevenCash/scrollContent/item0").ClickAction();
        Run(0.05f);
        Assert.NotNull(Popup<SevenCash>());
        Get<SevenTitle_Item>("popupCanvas/SevenCash/titleContent/item2").ClickAction();
        Run(0.05f);
        Get<SevenCash_Item>("popupCanvas/SevenCash/scrollContent/item0").ClickAction();
        Run(0.05f);
        Assert.Null(Popup<SevenCash>());
    }

    [Fact]
    public void TheNoticesShowAndClose()
    {
        StartHome();
        root.Show("Prefabs/UI/Popup/", "PublicFiveToast");
        root.Show("Prefabs/UI/Popup/", "CheatMusic");
        Run(0.05f);
        // Showing the first-pop notice sends its show report exactly once.
        Until(() => Received("key=user_first_pop_show") == 1);
        Popup<PublicFiveToast>().ExitAction();
        Popup<CheatMusic>().GiveupAction();
        bool clicked = false;
        // Both toasts go to PopupCanvas2 but are still found under popupCanvas; the click callback
        // lets the test see that the action button called back.
        root.Show<PublicCycleToast>("Prefabs/UI/Popup/", "PublicCycleToast", CanvasType.PopupCanvas2,
            t => t.ShowModel(new TxtToastModel { title = "恭喜", btnTxt = "去提现" }, () => clicked = true));
        root.Show<PublicMaskToast>("Prefabs/UI/Popup/", "PublicMaskToast", CanvasType.PopupCanvas2, t => t.ShowModel(new TxtToastModel { content = "+1" }));
        // The message field of the error JSON becomes the tip text.
        root.ShowNetWorkError("{\"code\": 3, \"message\": \"网络开小差了\"}");
        Run(0.05f);
        Assert.Null(Popup<PublicFiveToast>());
        Assert.Null(Popup<CheatMusic>());
        Assert.Equal("去提现", Text("popupCanvas/PublicCycleToast/actionTitle"));
        Assert.Equal("+1", Text("popupCanvas/PublicMaskToast/money"));
        Assert.Equal("网络开小差了", Toast);
        Popup<PublicCycleToast>().ClickAction();
        // After 2.1 seconds the cycle toast has closed after its click, and the mask toast and the
        // tip have timed out on their own.
        Run(2.1f);
        Assert.True(clicked);
        Assert.Null(Popup<PublicCycleToast>());
        Assert.Null(Popup<PublicMaskToast>());
        Assert.Null(Toast);
    }

    [Fact]
    public void ANetworkErrorThatIsNotJsonShowsNoToast()
    {
        Start();
        // A body that is not JSON leaves no tip.
        root.ShowNetWorkError("<html>");
        Assert.Null(Toast);
    }

    [Fact]
    public void TheBadgeFollowsTheRedLevelAndTheEffectsMove()
    {
        Start();
        // The background is pushed 100 units down, so its drift back up can be measured at the
        // end.
        Get<BackgroundMove>("mainCanvas/BackgroundMove").transform.localPosition = new Vector3(0, -100, 0);
        Run(1.1f);
        Assert.False(Shown("extraCanvas/ExtraCanvas/FloatBubble/FloatingBubble/titleObject"));
        // Red level 2 with a cash-progress call spawns Money clones under TipsMoney; 1.5 seconds
        // later they are gone and the bubble badge reads 2.
        root.redLevelIdx = 2;
        TipsMoney.Instance.ShowCashProgress();
        Run(0.5f);
        Assert.True(Get<Transform>("tipsCanvas/TipsMoney").Cast<Transform>().Count(t => t.name == "Money(Clone)") > 0);
        Run(1.5f);
        Assert.Equal("2", Text("extraCanvas/ExtraCanvas/FloatBubble/FloatingBubble/title"));
        Assert.True(Shown("extraCanvas/ExtraCanvas/FloatBubble/FloatingBubble/titleObject"));
        Assert.Equal(0, Get<Transform>("tipsCanvas/TipsMoney").Cast<Transform>().Count(t => t.name == "Money(Clone)"));
        // After about 3 seconds of frames the background has climbed from -100 to between -95 and
        // -80.
        Assert.InRange(Get<BackgroundMove>("mainCanvas/BackgroundMove").transform.localPosition.y, -95f, -80f);
    }
}
