/*
 * Walks the screens reached from the home bottom bar and the withdrawal page: the daily task,
 * share, the group chat, the answer history, the money-god tiers, withdrawing a balance or a timed
 * offer, and the records. Each test starts the home scene, often restarts it with one data file
 * replaced to reach another branch, calls the handlers the buttons use, and checks tips, popups
 * and the exact request bodies the server received.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The daily task, share, group chat, history, money god, withdrawal page and records.
public class ScreenTests : Scene
{
    /// <summary>
    /// The bottom bar holds the daily task, the share and comment buttons, and the level history
    /// button.
    /// </summary>
    HomeBottom Bottom => Get<HomeBottom>("mainCanvas/HomeBottom");

    /// <summary>
    /// For each direct child of path that is active and has a T, returns its text when T is Text
    /// and otherwise its type name, in child order, so that lists can be counted or compared; it
    /// throws when path itself is not shown.
    /// </summary>
    string[] Lines<T>(string path) =>
        Get<Transform>(path).Cast<Transform>().Select(t => t.GetComponent<T>()).Where(c => c != null && ((Component)(object)c).gameObject.activeInHierarchy)
            .Select(c => c is Text text ? text.text : c.GetType().Name).ToArray();

    [Fact]
    public void ADoneDailyTaskIsReceived()
    {
        StartHome();
        // The shipped task with id 7 is done, so its button reads claim, and pressing it posts
        // taskReceive with that id.
        Until(() => Bottom.taskInfo.id == 7);
        Assert.Equal("<color=#25FF4F>领取</color>", Text("mainCanvas/HomeBottom/taskActionText"));
        Bottom.GoBtnAction();
        Until(() => Popup<PublicRewardToast>() != null);
        Assert.Equal("0.10", Text("popupCanvas/PublicRewardToast/subTitle"));
        Assert.Equal(1, Received("POST /api/taskReceive id=7"));
    }

    [Fact]
    public void AnUndoneDailyTaskGoesWhereItsReferencePoints()
    {
        // An undone task with reference 3 opens the group chat instead of claiming, and awardType
        // 2 with cashStr 5 shows as the count label.
        StartHome("taskInfo", "{\"taskInfo\": {\"id\": 8, \"title\": \"进群\", \"completedNum\": 0, \"targetNum\": 1, \"awardType\": 2, \"cashStr\": \"5\", \"reference\": 3}}");
        Until(() => Bottom.taskInfo.id == 8);
        Assert.Equal("+5个", Text("mainCanvas/HomeBottom/taskAddCountText"));
        Bottom.GoBtnAction();
        Run(0.1f);
        Assert.NotNull(Popup<RedGroupCenter>());
        Assert.Equal(0, Received("/api/taskReceive"));
    }

    [Fact]
    public void ShareSendsTheConfiguredLink()
    {
        StartHome();
        // Sharing waits for shareUrl from the config, because the link in the logged share line
        // comes from it.
        Until(() => MonoBaseMgr<GameManager>.Instance().configModel.shareUrl != null);
        Bottom.shareBtnAction();
        Assert.True(Logged("WxChatShared 猜歌视频号 猜歌视频号，赶快去观看视频吧 http://localhost/share"));
        Until(() => Received("/api/wxShare") == 1);
    }

    [Fact]
    public void TheGroupChatListsMessagesAndTheCommentTipComesAfterHalfAMinute()
    {
        StartHome();
        Bottom.commentBtnAction();
        // The chat is filled when six RedGroup_item rows exist, four of them as text items.
        Until(() => Lines<RedGroup_item>("popupCanvas/RedGroupCenter").Length == 6);
        Assert.Equal(4, Get<RedGroupCenter>("popupCanvas/RedGroupCenter").transform.Cast<Transform>().Count(t => t.name == "txtItem(Clone)"));
        Popup<RedGroupCenter>().ToastAction();
        Assert.Equal("领取16个红包，即可参与发言\n赶快去参与吧", Toast);
        // After closing the chat, 30 seconds bring up the comment tip with a count from 30 to 99.
        Get<Button>("popupCanvas/RedGroupCenter/BgImage/CloseBtn").onClick.Invoke();
        Run(30f);
        Assert.Null(Popup<RedGroupCenter>());
        Assert.True(Shown("mainCanvas/HomeBottom/commentTig"));
        Assert.InRange(int.Parse(Text("mainCanvas/HomeBottom/commentText")), 30, 99);
    }

    [Fact]
    public void TheHistoryListsEachDaysSongs()
    {
        StartHome();
        Bottom.levelBtnAction();
        Until(() => Shown("popupCanvas/RecordHistory/content/itemText(Clone)"));
        // The history lists a day header and then each song of that day with its result, in order.
        Assert.Equal(new[] { "第1天 答题2个", "春天的河 答对", "远方的山 答错" }, Lines<Text>("popupCanvas/RecordHistory/content"));
    }

    [Fact]
    public void TheMoneyGodListsTiersAndAWatchedVideoRaisesIt()
    {
        StartHome();
        root.Show("Prefabs/UI/Main/", "GodCash");
        // Three tier items mean the page has loaded; the close button is hidden at first.
        Until(() => Lines<GodCash_Item>("popupCanvas/GodCash/scrollContent").Length == 3);
        Assert.Equal("3级", Text("popupCanvas/GodCash/currentLevel"));
        Assert.Equal("提现进度：35%", Text("popupCanvas/GodCash/progressTitle"));
        Assert.False(Shown("popupCanvas/GodCash/exitBtn"));
        // A video not watched to the end does not raise the level, so no level-up toast opens.
        LSRewardAd.Instance.finished = false;
        Popup<GodCash>().PromoteLevel();
        LSRewardAd.Instance.finished = true;
        Run(0.5f);
        Assert.Null(Popup<GodAgainToast>());
        Popup<GodCash>().PromoteLevel();
        Until(() => Popup<GodAgainToast>() != null);
        // The next video raises level 3 to 4 and progress from 35% to 45%; 3 seconds later the
        // close button of the tier page shows.
        Assert.Equal("提现进度：45%", Text("popupCanvas/GodAgainToast/progressTxt"));
        Assert.Equal("财神又升了一级", Text("popupCanvas/GodAgainToast/contentTxt"));
        Assert.Equal("4级", Text("popupCanvas/GodAgainToast/nextLevel"));
        Run(3f);
        Assert.True(Shown("popupCanvas/GodCash/exitBtn"));
        Popup<GodAgainToast>().ImgBtnAction();
        // Waits until two money-god video reports have been posted.
        Until(() => Received("POST /api/gameReport type=video&sub=caishen") == 2);
    }

    [Fact]
    public void TheWithdrawalPageWithdrawsTheChosenAmount()
    {
        StartHome();
        Home.RepeatCashAction();
        Until(() => Text("popupCanvas/RepeatCash/cashTitle") != null && Text("popupCanvas/RepeatCash/timeTitle") != null);
        // The timed offer title shows the remaining time in minutes and seconds, here 10:00.
        Assert.Equal("1.25元", Text("popupCanvas/RepeatCash/balanceMoney"));
        Assert.Equal("财神提现", Text("popupCanvas/RepeatCash/cashTitle"));
        Assert.Equal("可以提现0.30元，<color=#D3425A>10:00</color>后消失", Text("popupCanvas/RepeatCash/timeTitle"));
        // The second balance item is the amount with id 2, which the posted body confirms;
        // selecting it turns on its mark and changes the cash title.
        var second = Get<Transform>("popupCanvas/RepeatCash/balanceParent").GetChild(1).GetComponent<Repeat_Cash_Item>();
        second.ClickAction();
        Assert.True(second.selImage.gameObject.activeSelf);
        Assert.Equal("1元提现", Text("popupCanvas/RepeatCash/cashTitle"));
        Popup<RepeatCash>().BalanceWdAction();
        Until(() => Toast == "提现成功，请留意微信到账");
        Assert.Equal(1, Received("POST /api/balanceWd id=2"));
        // The timed offer is withdrawn through lotteryWd with the session id, apart from the
        // balance withdrawal.
        Popup<RepeatCash>().TimeCashAction();
        Until(() => Toast == "提现申请已提交");
        Assert.Equal(1, Received("POST /api/lotteryWd sessionId=s1"));
        // With remainTime 2 the offer counts down: after 1.1 s it reads 00:01, and one second
        // later the page closes.
        Start("myLottery", "{\"list\": [{\"cashStr\": \"0.30\", \"status\": 2, \"remainTime\": 2}]}");
        Home.RepeatCashAction();
        Until(() => Text("popupCanvas/RepeatCash/timeTitle") != "");
        Run(1.1f);
        Assert.Equal("可以提现0.30元，<color=#D3425A>00:01</color>后消失", Text("popupCanvas/RepeatCash/timeTitle"));
        Run(1f);
        Assert.Null(Popup<RepeatCash>());
        // A null remainTime is shown as 00:00.
        Start("myLottery", "{\"list\": [{\"cashStr\": \"0.30\", \"status\": 2, \"remainTime\": null}]}");
        Home.RepeatCashAction();
        Until(() => Text("popupCanvas/RepeatCash/timeTitle") == "可以提现0.30元，<color=#D3425A>00:00</color>后消失");
    }

    [Fact]
    public void WithdrawingNeedsAnAmountAndTheGodTierOpensTheMoneyGod()
    {
        StartHome();
        Home.RepeatCashAction();
        Run(0.05f);
        // Withdrawing before the amounts load only gives the choose-amount tip.
        Popup<RepeatCash>().BalanceWdAction();
        Assert.Equal("请选择金额", Toast);
        Until(() => Text("popupCanvas/RepeatCash/cashTitle") != null);
        // Once loaded, the default choice is the money-god tier, so withdrawing opens the tier
        // page and closes this one.
        Popup<RepeatCash>().BalanceWdAction();
        Run(0.1f);
        Assert.NotNull(Popup<GodCash>());
        Assert.Null(Popup<RepeatCash>());
    }

    [Fact]
    public void TheLotteryShortOfProgressSendsBackHomeAndFullProgressOpensIt()
    {
        StartHome();
        Home.RepeatCashAction();
        Until(() => Text("popupCanvas/RepeatCash/repeatTitle") != null);
        // Short of progress, the lottery entry gives a tip that 8 answers are missing and closes
        // the page within 0.6 s.
        Popup<RepeatCash>().RepeatCashAction();
        Assert.Equal("再答对8题可抽奖提现", Toast);
        Run(0.6f);
        Assert.Null(Popup<RepeatCash>());
        // A wdPercentage of 1 makes the same entry open the lottery instead.
        Start("myLottery", "{\"wdProcess\": {\"desc\": \"可以抽奖了\", \"wdPercentage\": 1}}");
        Home.RepeatCashAction();
        Until(() => Text("popupCanvas/RepeatCash/repeatTitle") != null);
        Popup<RepeatCash>().RepeatCashAction();
        Run(0.1f);
        Assert.NotNull(Popup<LotteryVc>());
    }

    [Fact]
    public void TheWithdrawalRecordsListEachWithdrawal()
    {
        StartHome();
        Home.RepeatCashAction();
        Run(0.05f);
        Popup<RepeatCash>().RecordCashAction();
        Until(() => Shown("popupCanvas/RecordCash/content/itemText(Clone)"));
        // Each record line joins amount, status, time and source.
        Assert.Equal(new[] { "0.30元 已成功 2026-12-01 10:00 新人红包", "1.00元 提现中 2026-12-12 18:30 余额提现" }, Lines<Text>("popupCanvas/RecordCash/content"));
    }
}
