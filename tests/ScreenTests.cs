// The screens: menu, retry screen, store, leaderboards, and pause and resume.
using System.Linq;
using Heyzap;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Round
{
    [Fact]
    public void MenuShowsTheBannerAndItsButtonsScaleInThenMoveUp()
    {
        // At boot, the in-game canvas is hidden and the banner ad is showing at the bottom.
        Assert.False(Find("GameUI").GetComponent<Canvas>().enabled);
        Assert.True(HZBannerAd.Shown);
        Assert.Equal("bottom", HZBannerAd.Position);
        Tap("EmojiPacks");
        Tap("CloseStore");
        Transform hunter = Find("HunterMode").transform;
        Wait(0.3f);
        // After the store closes, the buttons scale in: between 0.01 and 0.8 at 0.3 s, and 0.85 by
        // 0.8 s.
        Assert.InRange(hunter.localScale.x, 0.01f, 0.8f);
        Wait(0.5f);
        Assert.Equal(0.85f, hunter.localScale.x, 3);
        // Once scaled in, the buttons rise from y 420 to y 460 over the next second.
        Assert.Equal(420, hunter.position.y);
        Wait(1);
        Assert.Equal(460, hunter.position.y);
        Assert.False(Find("GameUI").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void RetryScreenShowsTheRoundLeadsOnAndShowsAnAdEveryFourthRound()
    {
        Tap("ArcadeMode");
        // Rounds one to three show no video ad; the fourth end of round shows one.
        for (int round = 1; round < 4; round++)
        {
            EndRound();
            Assert.Equal(0, HZVideoAd.ShownCount);
            Tap("RetryButton");
            // Retry starts a new arcade round with 4 lives.
            Assert.Equal("4", Text("Timer"));
        }
        EndRound();
        Assert.Equal(1, HZVideoAd.ShownCount);
        Assert.Equal("0", Text("FinalScore"));
        Assert.NotEqual("", Text("SledgeMessage"));
        // The retry screen places CatPromo and EmojiPacks at y 100.
        Assert.Equal(100, Find("CatPromo").transform.position.y);
        Assert.Equal(100, Find("EmojiPacks").transform.position.y);
        Assert.True(HZBannerAd.Shown);
        Tap("EmojiPacks");
        // Opening the store hides the retry canvas, and closing the store shows it again.
        Assert.False(Find("RetryUI").GetComponent<Canvas>().enabled);
        Tap("CloseStore");
        Assert.True(Find("RetryUI").GetComponent<Canvas>().enabled);
        Tap("MenuButton");
        Assert.Null(Find("RetryUI"));
        Assert.NotNull(Find("MenuUI"));
    }

    [Fact]
    public void StoreShowsTheCatalogClearsRestoresAndClosesToTheMenu()
    {
        Tap("EmojiPacks");
        Assert.Null(Find("MenuUI"));
        Transform item = Find("WeatherPackItem").transform;
        Assert.Equal("Ice Pack", item.Find("StoreItemTitle").GetComponent<Text>().text);
        Assert.StartsWith("Slice the snowflake", item.Find("DescriptionBubble").Find("DescriptionText").GetComponent<Text>().text);
        Assert.Equal("$2.99", item.Find("BuyWeatherPack").Find("BuyItemText").GetComponent<Text>().text);
        StoreInventory.GiveItem("emoji_pack_3", 1);
        Wait(0.6f);
        // ClearPurchases sets the owned balance back to 0 and enables its buy button again.
        Assert.False(Btn("BuyFruitPack").interactable);
        Tap("ClearPurchases");
        Assert.True(Btn("BuyFruitPack").interactable);
        Assert.Equal(0, StoreInventory.GetItemBalance("emoji_pack_3"));
        Tap("RestorePurchases");
        // Restoring with nothing to restore writes a "nothing restored" line to the log.
        Assert.Contains(Engine.Log, l => l.Contains("nothing restored"));
        Tap("CloseStore");
        Assert.NotNull(Find("MenuUI"));
        // Closing the store returns to the menu with 16 launcher emoji, including the bomb.
        Assert.Equal(16, Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis.Count);
        Assert.Contains(Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis, e => e.name == "bomb");
    }

    [Fact]
    public void LeaderboardButtonShowsTheScoresReportedWhileSignedIn()
    {
        Tap("HunterMode");
        EndRound();
        // A hunter round with no slices reports 0 to its leaderboard, and the leaderboard button
        // writes that score to the log.
        Assert.Equal(0, Social.bestScores["YOUR_HUNTER_LEADERBOARD_ID"]);
        Tap("LeaderboardButton");
        Assert.Contains(Engine.Log, l => l.StartsWith("Leaderboards:") && l.Contains("YOUR_HUNTER_LEADERBOARD_ID 0"));
    }

    [Fact]
    public void PauseAndResumeReachSupersonicAndFacebooksCheck()
    {
        // The pause and resume commands each flip the ad agent's Paused flag, and the app
        // activation count stays at 0.
        GameHost.Command("pause");
        Assert.True(Supersonic.Agent.Paused);
        GameHost.Command("resume");
        Assert.False(Supersonic.Agent.Paused);
        Assert.Equal(0, Facebook.Unity.FB.ActivateAppCount);
    }
}
