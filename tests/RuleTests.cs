// The rules the game rests on: combo banking, sledge message bands, arcade lives, the hunter queue, store ownership,
// the pack preview and the no-ads purchase on the retry screen.
using System.Linq;
using Heyzap;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

public class RuleTests : Round
{
    /// <summary>
    /// Disables the launcher and sets gravity to zero, so placed emoji stay where they were put and
    /// no others arrive.
    /// </summary>
    static void Still() { Find("EmojiLauncher").GetComponent<EmojiLauncher>().enabled = false; Physics.gravity = Vector3.zero; }

    [Fact]
    public void ASharpTurnAndAPauseWithoutAKillEachBankTheCombo()
    {
        Tap("TimeAttackMode");
        Still();
        Place("angry", -3, 12);
        Place("angry", -3, 9);
        // One held stroke runs right, down, then back left across the emoji at y 12 and y 9, with
        // 8 frames per leg. The score of 2 shows that the combo was banked.
        Drag(8, V(-5, 12), V(0, 12), V(0, 9), V(-5, 9));
        Release();
        Assert.Equal("2", Text("Score"));
        Place("angry", -4, 15);
        Place("angry", 4, 15);
        // A slow straight stroke: 120 frames over 12 units is about 0.1 units a frame. Both emoji
        // are hit, and the score must reach 4.
        Drag(120, V(-6, 15), V(6, 15));
        Release();
        Assert.Equal("4", Text("Score"));
    }

    [Fact]
    public void SledgeMessageBandsMeetAtTheirBoundaries()
    {
        RetryUI retry = new GameObject("Sledge").AddComponent<RetryUI>();
        // Scores sit on both sides of each band edge (4|5, 39|40, 249|250, 499|500), plus 0 and
        // one very large score.
        int[] scores = { 0, 4, 5, 39, 40, 249, 250, 499, 500, 100000 };
        // Each band's list has its own length: 5, 9, 20, 13 and 2 messages.
        Assert.Equal(new[] { 5, 5, 9, 9, 20, 20, 13, 13, 2, 2 },
            scores.Select(s => Enumerable.Range(0, 400).Select(_ => retry.getSledgeMessage(s)).Distinct().Count()));
        // A negative score falls in no band and returns null.
        Assert.Null(retry.getSledgeMessage(-1));
    }

    [Fact]
    public void ArcadeSlicesGiveBackAQuarterLifeUpToNineAndABombEndsTheRound()
    {
        Tap("ArcadeMode");
        Still();
        // Two rows of 11 angry emoji, x from -10 to 10 in steps of 2, at y 10 and y 14.
        for (int x = -10; x <= 10; x += 2) { Place("angry", x, 10); Place("angry", x, 14); }
        Drag(10, V(-12, 10), V(12, 10));
        Release();
        // Arcade starts at 4 lives, and 11 slices at a quarter each add 2.75, giving 6.75. The
        // second row would reach 9.5 but is held at 9.
        Assert.Equal(6.75, PlayerControllerArcade.livesRemaining);
        Drag(10, V(-12, 14), V(12, 14));
        Release();
        Assert.Equal(9, PlayerControllerArcade.livesRemaining);
        Wait(0.2f);
        // The Timer shows 9 once it next polls the lives.
        Assert.Equal("9", Text("Timer"));
        SwipeAcross(Place("bomb", 0, 12));
        Wait(0.2f);
        Assert.NotNull(Find("RetryUI"));
    }

    [Fact]
    public void HunterRightSliceScoresAndMovesTheQueueAndAWrongSliceEnds()
    {
        Tap("HunterMode");
        Still();
        GameObject[] queue = PlayerControllerHunter.hunted.ToArray();
        SwipeAcross(Place(queue[0].name, 0, 12));
        Assert.Equal("1", Text("Score"));
        GameObject[] now = PlayerControllerHunter.hunted;
        // The two emoji that followed the head move to first and second place, and a third entry
        // fills the back.
        Assert.Equal(queue.Skip(1), now.Take(2));
        Assert.Equal(new[] { 2f, 0f, -2f }, now.Select(h => h.transform.position.x));
        // Scale and transparency fall off down the queue: 0.4, 0.3, 0.2 and 1, 0.5, 0.5. The third
        // entry's collider is disabled.
        Assert.Equal(new[] { 0.4f, 0.3f, 0.2f }, now.Select(h => h.transform.localScale.x));
        Assert.Equal(new[] { 1f, 0.5f, 0.5f }, now.Select(h => h.GetComponent<Renderer>().material.GetFloat("_Transparency")));
        Assert.False(now[2].GetComponent<Collider>().enabled);
        // Any launcher emoji whose name differs from the head's is a wrong slice; it ends the
        // round with the final score of 1.
        SwipeAcross(Place(Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis.First(e => e.name != now[0].name).name, 0, 12));
        Assert.NotNull(Find("RetryUI"));
        Assert.Equal("1", Text("FinalScore"));
    }

    [Fact]
    public void StoreOwnershipFollowsTheBalancesAndOnlyAPaidPurchaseGrants()
    {
        // Owning emoji_pack_1 leaves its buy button disabled once the store shows.
        StoreInventory.GiveItem("emoji_pack_1", 1);
        Tap("EmojiPacks");
        Frame();
        Assert.False(Btn("BuyWeatherPack").interactable);
        Tap("BuyAnimalPack");
        Tap("BuyUnlockAll");
        Tap("BuyNoAds");
        // Tapping buy only starts a purchase: the balances stay 0 and the buttons stay enabled.
        Wait(1);
        Assert.True(Btn("BuyAnimalPack").interactable && Btn("BuyUnlockAll").interactable);
        Assert.All(new[] { "emoji_pack_2", "unlock_all", "no_ads" }, id => Assert.Equal(0, StoreInventory.GetItemBalance(id)));
        Tap("CloseStore");
        // Once the Weather pack is owned, its sun joins the launcher and its snowflake joins the
        // specials.
        Assert.Contains(Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis, e => e.name == "sun");
        Assert.Contains(PowerupLauncher.emojis, e => e.name == "snowflake_special");
        // Completing the emoji_pack_2 purchase also gives a no_ads balance of 1.
        SoomlaStore.CompletePurchase("emoji_pack_2");
        Assert.Equal(1, StoreInventory.GetItemBalance("no_ads"));
        // The store coming up (as at a start) while unlock_all is owned grants packs 1–10 again.
        StoreInventory.GiveItem("unlock_all", 1);
        SoomlaStore.Initialize(new FCStoreAssets());
        Assert.All(Enumerable.Range(1, 10), i => Assert.Equal(1, StoreInventory.GetItemBalance("emoji_pack_" + i)));
    }

    [Fact]
    public void PreviewPlaysThePackForTwentySecondsThenReopensTheStore()
    {
        Tap("EmojiPacks");
        Tap("PreviewWeatherPack");
        // During a preview, the launcher holds only that pack's three emoji and the specials list
        // holds only its one special.
        Assert.Equal(new[] { "cloud", "rainbow", "sun" }, Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis.Select(e => e.name));
        Assert.Equal(new[] { "snowflake_special" }, PowerupLauncher.emojis.Select(e => e.name));
        Wait(17);
        // The store reappears between 17 and 23 s, bracketing the twenty-second preview, and the
        // retry screen does not appear.
        Assert.Null(Find("StoreUI(Clone)"));
        Wait(6);
        Assert.NotNull(Find("StoreUI(Clone)"));
        Assert.Null(Find("RetryUI"));
        Tap("CloseStore");
        Assert.NotNull(Find("MenuUI"));
        // Closing the store returns the menu with 16 launcher emoji.
        Assert.Equal(16, Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis.Count);
    }

    [Fact]
    public void NoAdsOnTheRetryScreenWaitsForThePaidPurchase()
    {
        Tap("ArcadeMode");
        EndRound();
        Tap("NoAdsButton");
        Wait(1);
        Assert.Equal(0, StoreInventory.GetItemBalance("no_ads"));
        Assert.NotNull(Find("CatPromo"));
        Assert.True(HZBannerAd.Shown);
        SoomlaStore.CompletePurchase("no_ads");
        Wait(0.6f);
        Assert.Null(Find("CatPromo"));
        Assert.False(HZBannerAd.Shown);
    }
}
