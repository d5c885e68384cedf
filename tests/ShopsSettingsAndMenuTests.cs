/*
 * Drives the game with Play's helpers (Knife to start, Do for click and frame commands, Restart to
 * stop and start again) and checks shop selection and unlocking, coins from ads, saved settings,
 * button behaviour and menu scene changes. Each test starts from empty prefs and seed 1, so the
 * expected coin and unlock counts follow from that start. Restart reuses the same prefs file,
 * which is how the tests check that choices survive a new start.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopsSettingsAndMenuTests : Play
{
    /// <summary>
    /// Joins the shop name into "Canvas/&lt;shop&gt;/Items" and counts the children whose ShopItem
    /// skin is unlocked.
    /// </summary>
    static int Unlocked(string shop) => Program.Children(Get("Canvas/" + shop + "/Items")).Count(i => i.GetComponent<ShopItem>().Skin.IsUnlocked);

    [Fact]
    public void Selecting_an_unlocked_item_moves_the_selector_saves_the_choice_and_puts_the_knife_on_the_player()
    {
        Knife();
        Do("click Canvas/KnifeShop/Items/ShopItem(Clone)[1]", "click Canvas/KnifeShop/Items/ShopItem(Clone)[1]/Display", "frames 1");
        Assert.True(Shown("Canvas/KnifeShop/Items/ShopItem(Clone)/Selector"));
        Assert.Equal("Knife 1(Clone)", PlayerKnife.name);
        Do("click Canvas/KnifeShop/RandomAd", "click Canvas/KnifeShop/RandomAd", "click Canvas/KnifeShop/Items/ShopItem(Clone)[1]/Display", "frames 1");
        Assert.True(Shown("Canvas/KnifeShop/Items/ShopItem(Clone)[1]/Selector"));
        Assert.Equal("Knife 2(Clone)", PlayerKnife.name);
        Do("click Canvas/FoodShop/RandomAd", "click Canvas/FoodShop/Items/ShopItem(Clone)[2]/Display", "click Canvas/SpecialShop/RandomAd", "click Canvas/SpecialShop/RandomAd");
        Do("click Canvas/SpecialShop/Items/ShopItem(Clone)[1]/Display", "frames 1");
        Assert.True(Shown("Canvas/FoodShop/Items/ShopItem(Clone)[2]/Selector"));
        Assert.Equal("Katana(Clone)", PlayerKnife.name);
        // The prefs file is kept across Restart, so all three selectors and the Katana must come
        // back from the saved choices.
        Restart();
        Assert.True(Shown("Canvas/KnifeShop/Items/ShopItem(Clone)[1]/Selector"));
        Assert.True(Shown("Canvas/FoodShop/Items/ShopItem(Clone)[2]/Selector"));
        Assert.True(Shown("Canvas/SpecialShop/Items/ShopItem(Clone)[1]/Selector"));
        Assert.Equal("Katana(Clone)", PlayerKnife.name);
    }

    [Fact]
    public void A_random_skin_costs_500_coins_or_an_ad_and_too_few_coins_charge_nothing()
    {
        Knife();
        // The first Random spends the coins down to 0 and raises the unlocked count to 2; the
        // second, with 0 coins, must change neither.
        Do("click Canvas/KnifeShop/Random");
        Assert.Equal("0", Text("Canvas/Money"));
        Assert.Equal(2, Unlocked("KnifeShop"));
        Do("click Canvas/KnifeShop/Random");
        Assert.Equal("0", Text("Canvas/Money"));
        Assert.Equal(2, Unlocked("KnifeShop"));
        Assert.Contains("PlayOneShot not enough money", Log);
        Assert.Equal("金币不足", Text("Canvas/TIP(Clone)/Text"));
        // After 30 frames the tip must be gone; the check searches every object by name, not only
        // Canvas.
        Do("frames 30");
        Assert.DoesNotContain(Engine.All(), g => g.name == "TIP(Clone)");
        Do("click Canvas/KnifeShop/RandomAd");
        Assert.Equal(3, Unlocked("KnifeShop"));
        Do("click Canvas/Menu/WatchAd", "click Canvas/KnifeShop/Random");
        Assert.Equal("500", Text("Canvas/Money"));
        // The Cheese(Clone) is looked for among the Objects children after 600 frames of play.
        Do("click Canvas/FoodShop/RandomAd", "frames 600");
        Assert.Contains(Program.Children(Get("Objects")), o => o.name == "Cheese(Clone)");
    }

    [Fact]
    public void Watching_an_ad_pays_500_coins()
    {
        Knife();
        Do("click Canvas/Menu/WatchAd");
        Assert.Contains("rewarded ad watched to the end", Log);
        Assert.Equal("1000", Text("Canvas/Money"));
    }

    [Fact]
    public void The_settings_switch_vibration_and_sounds_and_come_back_on_the_next_start()
    {
        Knife();
        Do("click Canvas/Menu/Haptics", "click Canvas/Menu/Sounds");
        Restart();
        Assert.False(Get("Canvas/Menu/Haptics").GetComponent<Toggle>().isOn);
        Assert.False(Get("Canvas/Menu/Sounds").GetComponent<Toggle>().isOn);
        Scenes.Mixer.GetFloat("Volume", out float volume);
        Assert.Equal(-80, volume);
        // mark is the log length so far, so Substring(mark) sees only later output; no Vibrate(
        // may appear while haptics are off.
        int mark = Log.Length;
        Do("down", "frames 100");
        Assert.DoesNotContain("Vibrate(", Log.Substring(mark));
        // Reloading Game1Slice and clicking both toggles again turns them back on, so holding down
        // must now vibrate and the mixer volume goes from -80 back to 0.
        Do("load Game1Slice", "frames 1", "click Canvas/Menu/Haptics", "click Canvas/Menu/Sounds", "down", "frames 30");
        Assert.Contains("Vibrate(", Log.Substring(mark));
        Scenes.Mixer.GetFloat("Volume", out volume);
        Assert.Equal(0, volume);
    }

    [Fact]
    public void Buttons_click_and_request_interstitials_anim_buttons_press_and_the_back_button_quits()
    {
        Knife();
        Assert.Contains("RequestAds ShowNativeInterstitialAd slot 3", Log);
        int mark = Log.Length;
        Do("click Canvas/Menu/WatchAd");
        Assert.Contains("PlayOneShot button", Log.Substring(mark));
        // anim_button is driven directly with null event data: pressing scales it to 0.75, and
        // releasing restores 1 and requests interstitial slot 2.
        var next = Get("Canvas/UI/Win/Next").GetComponent<anim_button>();
        next.OnPointerDown(null);
        Assert.Equal(Vector3.one * 0.75f, next.transform.localScale);
        mark = Log.Length;
        next.OnPointerUp(null);
        Assert.Equal(Vector3.one, next.transform.localScale);
        Assert.Contains("RequestAds ShowNativeInterstitialAd slot 2", Log.Substring(mark));
        Do("frames 2");
        Assert.True(Player.transform.position.z < 1);
        Do("click Canvas/Back");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void The_menu_starts_either_game_and_Home_leaves_the_level()
    {
        Knife();
        Do("click Canvas/Home", "frames 2");
        Assert.Equal("Main", Scene);
        Do("click Canvas/Game1", "frames 1");
        Assert.Equal("Game2BallMain", Scene);
        // Game1 leads to Game2BallMain and Game2 to Game1Slice, so the button names cross over and
        // these asserts pin that mapping.
        Do("load Main", "frames 1", "click Canvas/Game2", "frames 1");
        Assert.Equal("Game1Slice", Scene);
    }
}
