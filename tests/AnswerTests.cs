/*
 * Drives the home screen through answering and its branches: a right answer taken through the
 * multiplier video or declined, a wrong answer with its revive, empty energy, taps that come
 * before the data, the configured ads and the energy refill. Each test starts the scene, acts
 * through the same handlers the buttons call, and then checks the visible texts and the requests
 * the server recorded.
 */
using Xunit;

// Answering, the interstitial and the energy refill, with the branches they rest on.
public class AnswerTests : Scene
{
    /// <summary>
    /// screenAd is read as seconds between interstitials and adPop as the number of answers between
    /// forced videos, so 2 and 1 give an interstitial within 2.5 seconds and a forced video after
    /// the first answer.
    /// </summary>
    const string Config = "{\"songConfig\": {\"screenAd\": 2, \"adPop\": 1, \"shareUrl\": \"http://localhost/share\"}}";

    [Fact]
    public void ARightAnswerTakesTheMultiplierThroughAVideoThenMovesOn()
    {
        StartHome();
        Answer(true);
        Until(() => Popup<LevelRedToast>() != null);
        Assert.Equal("+0.05元", Text("popupCanvas/LevelRedToast/moneyText"));
        // Taking the video posts the multiplier claim exactly once, with the multiplier and
        // session id in the body, before the mask toast shows the multiplied amount.
        Popup<LevelRedToast>().PlayBtnAction();
        Until(() => Popup<PublicMaskToast>() != null);
        Assert.Equal("+0.25", Text("popupCanvas/PublicMaskToast/money"));
        Assert.Equal(1, Received("POST /api/mulRedReceive mul=2&mulSid=m1"));
        // Run(1.5f) steps 30 frames of 0.05 s, which gives the toast time to close and the next
        // song time to arrive; the song can land on either side, so both button texts are
        // searched.
        Run(1.5f);
        Assert.Contains("远方的山", Home.answerLeftText.text + Home.answerRightText.text);
    }

    [Fact]
    public void DecliningRaisesTheRedLevelAndShowsTheReward()
    {
        StartHome();
        Answer(true);
        Until(() => Popup<LevelRedToast>() != null);
        // Declining the multiplier raises the red level from 0 to 1 at once, before any reply
        // arrives, and the plain reward then shows only the red icon.
        Popup<LevelRedToast>().GiveupAction();
        Assert.Equal(1, root.redLevelIdx);
        Until(() => Popup<PublicRewardToast>() != null);
        Assert.Equal("0.05", Text("popupCanvas/PublicRewardToast/subTitle"));
        Assert.True(Shown("popupCanvas/PublicRewardToast/redIcon"));
        Assert.False(Shown("popupCanvas/PublicRewardToast/musicIcon"));
    }

    [Fact]
    public void AWrongAnswerCountsDownAndReviveNeedsTheWholeVideo()
    {
        StartHome();
        Answer(false);
        Until(() => Popup<LevelEndToast>() != null);
        // After about 2 seconds the revive countdown reads 3 and the exit button is still hidden.
        Run(2.1f);
        Assert.Equal("3", Text("popupCanvas/LevelEndToast/number"));
        Assert.False(Shown("popupCanvas/LevelEndToast/exitBtn"));
        // With finished false the video counts as not watched to the end, so no revive is posted
        // and play still moves on to the next song; finished is set back before the second try,
        // which must post the revive.
        LSRewardAd.Instance.finished = false;
        Popup<LevelEndToast>().PlayVideoAction();
        LSRewardAd.Instance.finished = true;
        Run(1.5f);
        Assert.Equal(0, Received("/api/fuHuo"));
        Assert.Contains("远方的山", Home.answerLeftText.text + Home.answerRightText.text);
        Answer(false);
        Until(() => Popup<LevelEndToast>() != null);
        Popup<LevelEndToast>().PlayVideoAction();
        Until(() => Received("/api/fuHuo") == 1);
    }

    [Fact]
    public void NoEnergyOpensMusicPowerInsteadOfAnswering()
    {
        // Strength 0 in homeInfo makes a tap open the energy popup, and no answer request is sent.
        StartHome("homeInfo", "{\"answerNum\": 3, \"strength\": 0}");
        Answer(true);
        Run(0.1f);
        Assert.Equal("体力不足", Text("popupCanvas/MusicPower/title"));
        Assert.Equal(0, Received("/api/answer"));
    }

    [Fact]
    public void ATapBeforeTheHomeInfoDoesNothing()
    {
        // Start() does not wait for data, so this tap arrives while homeInfo is still null, and it
        // is only logged.
        Start();
        Home.LeftAction();
        Run(0.5f);
        Assert.True(Logged("homeInfo = null"));
        Assert.Equal(0, Received("/api/answer"));
        // Removing questionList lets homeInfo load with no question; the tap must leave the button
        // enabled and post nothing.
        Start("questionList", null);
        Until(() => Text("mainCanvas/HomeBottom/levelText") != null);
        Home.LeftAction();
        Run(0.5f);
        Assert.True(Home.leftAnswerBtn.enabled);
        Assert.Equal(0, Received("/api/answer"));
    }

    [Fact]
    public void AnInterstitialEveryScreenAdSecondsAndAForcedVideoEveryAdPopAnswers()
    {
        StartHome("config", Config);
        // The ad timing only counts once adPop from this config has been parsed into the config
        // model.
        Until(() => MonoBaseMgr<GameManager>.Instance().configModel.adPop == 1);
        // 2.5 seconds passes the 2-second screenAd interval once, so the interstitial has been
        // logged.
        Run(2.5f);
        Assert.True(Logged("LSInterstitialAd.showInterstitialAd"));
        Answer(true);
        Until(() => Popup<LevelRedToast>() != null);
        Popup<LevelRedToast>().GiveupAction();
        Run(1.5f);
        Until(() => Received("key=force_video") == 1);
    }

    [Fact]
    public void MusicPowerRefillsEnergyAfterTheVideo()
    {
        StartHome();
        root.Show("Prefabs/UI/Popup/", "MusicPower");
        Run(0.1f);
        Popup<MusicPower>().RenewAction();
        Until(() => Popup<PublicRewardToast>() != null);
        Assert.Equal("20", Text("popupCanvas/PublicRewardToast/title"));
        Assert.Equal("0.02元", Text("popupCanvas/PublicRewardToast/subTitle"));
        Assert.True(Shown("popupCanvas/PublicRewardToast/musicIcon") && Shown("popupCanvas/PublicRewardToast/redIcon"));
        Run(0.1f);
        // MusicPower closes itself once the refill reward is shown.
        Assert.Null(Popup<MusicPower>());
    }
}
