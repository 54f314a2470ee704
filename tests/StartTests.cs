/*
 * Checks the start of the game: the consent popup and what accepting or cancelling it does, how
 * homeInfo, config, task and question data fill the home screens, how a server error is shown, and
 * how the song scroller moves on and asks for more questions. The tests read stored preferences,
 * log lines and the requests the server received to follow how GameManager, NetworkTool and
 * ScrollMain pass data to the screens.
 */
using System;
using UnityEngine;
using Xunit;

// Start, consent and the home data, and the joins they rest on: GameManager, NetworkTool and ScrollMain.
public class StartTests : Scene
{
    [Fact]
    public void FirstRunConsentOpensThePagesThenStartsSdksAndLogin()
    {
        // Clearing the stored preferences removes any stored consent, so the consent popup shows
        // again.
        PlayerPrefs.DeleteAll();
        Start();
        FirstToast first = Popup<FirstToast>();
        first.UserAgreementAction();
        first.PrivacyPolicyAction();
        // Accepting closes the popup and then starts the permission request, the SDK setup and the
        // WeChat login; both agreement pages are logged as opened before that.
        first.SureAction();
        Run(0.1f);
        Assert.Null(Popup<FirstToast>());
        foreach (string line in new[] { "OpenWebPage 用户协议 " + server.Url, "OpenWebPage 隐私政策", "READ_PHONE_STATE", "AppConfig.Init", "InitWxLogin" })
            Assert.True(Logged(line), line);
    }

    [Fact]
    public void CancelQuitsAndStoredConsentKeepsFirstToastAway()
    {
        PlayerPrefs.DeleteAll();
        Start();
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed right after the cancel, so it cannot fire in later tests.
        Application.quitting += onQuit;
        Popup<FirstToast>().CancelAction();
        Application.quitting -= onQuit;
        Assert.True(quit);
        // Storing consent as 1 and rebuilding the scene without a new server keeps the consent
        // popup away.
        MonoBaseMgr<GameManager>.Instance().SetFirstToast(1);
        root = Player.BuildMainScene();
        Assert.Null(Popup<FirstToast>());
    }

    [Fact]
    public void HomeInfoConfigAndQuestionReachTheHomeScreens()
    {
        StartHome();
        Until(() => MonoBaseMgr<GameManager>.Instance().configModel.shareUrl != null && Text("mainCanvas/HomeBottom/taskTitleText") != null);
        Assert.Equal("x3", Text("mainCanvas/HomeCenter/continueCount"));
        Assert.Equal("再连对2题得0.30元", Text("mainCanvas/HomeCenter/continueContent"));
        Assert.Equal("再答对8题可提现0.3元", Text("mainCanvas/HomeCenter/repeatText"));
        Assert.False(Shown("mainCanvas/HomeCenter/repeatTag"));
        Assert.Equal("第12关", Text("mainCanvas/HomeBottom/levelText"));
        Assert.Equal("(5/5)", Text("mainCanvas/HomeBottom/taskContentText"));
        // The right answer can land on either side, so the expected texts follow answerAtRight.
        Assert.Equal(Home.answerAtRight ? "春天的河" : "夏夜的风", Home.answerRightText.text);
        Assert.Equal(Home.answerAtRight ? "夏夜的风" : "春天的河", Home.answerLeftText.text);
    }

    [Fact]
    public void NoStreakHidesItAndFullProgressShowsTheWithdrawTag()
    {
        // A streak of 0 hides the streak block, and wdPercentage 1 shows the withdraw tag.
        StartHome("homeInfo", "{\"answerNum\": 1, \"continuousNum\": 0, \"wdDesc\": \"可提现\", \"wdPercentage\": 1, \"strength\": 5}");
        Assert.False(Shown("mainCanvas/HomeCenter/continueObject"));
        Assert.True(Shown("mainCanvas/HomeCenter/repeatTag"));
    }

    [Fact]
    public void AServerErrorShowsTheServersMessage()
    {
        // Without taskInfo the server answers with an error whose message becomes the tip, and the
        // task title stays empty.
        StartHome("taskInfo", null);
        Until(() => Toast != null);
        Assert.Equal("没有数据: taskInfo", Toast);
        Assert.Null(Text("mainCanvas/HomeBottom/taskTitleText"));
    }

    [Fact]
    public void ScrollMainMovesToTheNextQuestionAndFetchesMoreAtTheEnd()
    {
        StartHome();
        // Each move shows the next song and plays its video; after two more moves the list ends, a
        // second questionList is fetched, and the first song comes back.
        ScrollMain.Ins.MoveDirection(AnswerMode.AnswerLeft);
        Assert.Contains("远方的山", Home.answerLeftText.text + Home.answerRightText.text);
        Assert.True(Logged("VideoPlayer.Play videos/2.mp4"));
        ScrollMain.Ins.MoveDirection(AnswerMode.AnswerLeft);
        ScrollMain.Ins.MoveDirection(AnswerMode.AnswerLeft);
        Until(() => Received("/api/questionList") == 2 && (Home.answerLeftText.text + Home.answerRightText.text).Contains("春天的河"));
    }
}
