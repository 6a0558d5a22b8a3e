/*
 * Checks the state right after boot. The player owns the default pack once and the menu is loaded.
 * The emoji launcher holds 15 ordinary emoji, while PowerupLauncher holds only specials. The
 * social user is signed in, and both ad agents have started even though the log reports no
 * internet connection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void BootLoadsTheLevelWithTheDefaultPack()
    {
        Assert.Equal(1, Soomla.Store.StoreInventory.GetItemBalance("emoji_pack_default"));
        Assert.NotNull(Find("MenuUI"));
        Assert.Equal(15, Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis.Count);
        Assert.Contains(PowerupLauncher.emojis, e => e.name == "alarm_clock_special");
        Assert.All(PowerupLauncher.emojis, e => Assert.Contains("special", e.name));
        Assert.DoesNotContain(Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis, e => e.name.Contains("special"));
        Assert.True(Social.localUser.authenticated);
        Assert.Contains(Engine.Log, l => l.Contains("No internet connection"));
        Assert.True(Heyzap.HeyzapAds.Started);
        Assert.True(Supersonic.Agent.Started);
    }
}
