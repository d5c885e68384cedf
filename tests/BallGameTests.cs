/*
 * Tests that drive the ball game through text commands and check what it shows. Screens puts the
 * steps that open the ball game in front of each command list, runs them, and cuts the output at
 * every "--- screen" marker, so screens[i] is the i-th dump the test asked for. Numbers then pulls
 * the decimal values out of one line of a dump. Other tests reach the game in this process through
 * the base class, press controls with Do, and read components with Get. Saved state is checked by
 * running again, or by stopping and re-entering.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BallGameTests : Play
{
    /// <summary>
    /// Nothing in this prefix asks for a screen, and Skip(1) drops the text before the first
    /// marker, so screens[0] is always the test's own first screen.
    /// </summary>
    static readonly string[] ToBallGame = { "frames 60", "click Canvas/Home", "frames 2", "click Canvas/Game1", "frames 2" };

    /// <summary>Reaches the ball game in a separate run of example/ and types the commands; what each `screen` showed.</summary>
    string[] Screens(params string[] commands) => Run(ToBallGame.Concat(commands).ToArray()).Split("--- screen").Skip(1).ToArray();

    /// <summary>The numbers on the line of a screen that starts with these words.</summary>
    static float[] Numbers(string screen, string start) =>
        Regex.Matches(screen.Split('\n').First(l => l.StartsWith(start + ":")), @"-?\d+\.\d+").Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();

    /// <summary>Commands that run the frames in steps of n, with a `screen` after each step.</summary>
    static IEnumerable<string> Steps(int count, int n) => Enumerable.Repeat(new[] { "frames " + n, "screen" }, count).SelectMany(c => c);

    const string Buy = "click ShopCanvas/Panel/Items/ShopButton(Clone)[1]";
    /// <summary>
    /// The 750-gem buy in the tests that use this leaves 50 gems, so these four clicks bring the
    /// count to 800.
    /// </summary>
    static readonly string[] FourHundredGemsTwice = Enumerable.Repeat("click Canvas/FreeGems", 4).ToArray();

    [Fact]
    public void The_gem_shop_pages_round_buys_for_750_gems_equips_and_closes()
    {
        // Screens, in order: the shop opening on Classic; one Left, which wraps round to Gold; two
        // Rights and a buy at 750 gems (800 - 750 = 50); one more Right and a click on the [2]
        // button; a Left and a second click on the owned skin; and the shop opened again.
        var screens = Screens(FourHundredGemsTwice.Concat(new[] {
            "click Canvas/Shop", "frames 1", "screen",
            "click ShopCanvas/Panel/Left", "screen",
            "click ShopCanvas/Panel/Right", "click ShopCanvas/Panel/Right", Buy, "frames 1", "screen",
            "click ShopCanvas/Panel/Right", "click ShopCanvas/Panel/Items/ShopButton(Clone)[2]", "screen",
            "click ShopCanvas/Panel/Left", Buy, "frames 1", "screen",
            "click Canvas/Shop", "frames 1", "screen" }).ToArray());
        Assert.Contains("text ShopCanvas/Panel/Name: Classic", screens[0]);
        Assert.Contains("text ShopCanvas/Panel/Items/ShopButton(Clone)/Text: 选择", screens[0]);
        // Left from the first skin lands on the last one, so paging goes round.
        Assert.Contains("text ShopCanvas/Panel/Name: Gold", screens[1]);
        Assert.Contains("text ShopCanvas/Panel/Items/ShopButton(Clone)[2]/Text: 750", screens[1]);
        Assert.Contains("text ShopCanvas/Panel/Items/ShopButton(Clone)[1]/Text: 选择", screens[2]);
        Assert.Contains("text ShopCanvas/Panel/Gems: 50", screens[2]);
        Assert.Contains("object Player/Skins/Skin1(Clone)", screens[2]);
        // With only 50 gems, the [2] button shows a tip and takes nothing.
        Assert.Contains("text ShopCanvas/TIP(Clone)/Text: 钻石不足", screens[3]);
        Assert.Contains("text ShopCanvas/Panel/Gems: 50", screens[3]);
        // Pressing the buy button on a skin already owned equips it and closes the panel, and the
        // main canvas shows the same 50 gems.
        Assert.Contains("panel ShopCanvas/Panel: off", screens[4]);
        Assert.Contains("text Canvas/Gems: 50", screens[4]);
        // The shop opens again on the skin that is equipped, not on Classic.
        Assert.Contains("text ShopCanvas/Panel/Name: Ruby", screens[5]);
    }

    [Fact]
    public void The_ad_buttons_add_twice_the_coin_reward_or_200_gems_and_save_them()
    {
        // ad_gems and FreeGems together come to 300 gems, and ad_gems hides itself after one use.
        var screens = Screens("click Canvas/Win/ad_gems", "click Canvas/FreeGems", "frames 1", "screen", "click Canvas/Shop", "frames 1", "screen");
        Assert.Contains("panel Canvas/Win/ad_gems: off", screens[0]);
        Assert.Contains("text Canvas/Gems: 300", screens[0]);
        Assert.Contains("text ShopCanvas/Panel/Gems: 300", screens[1]);
        // The "Data" entry in the prefs file is a whole saved text, so the test only checks that
        // it holds the money field with the new count.
        Assert.Contains("\"i_money\":300", JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(prefs))["Data"]);
    }

    [Fact]
    public void Accepting_the_privacy_policy_hides_it_for_good()
    {
        // A screen slice runs up to the next marker, so screens[0] also holds the log lines from
        // the Policy and Accept clicks, which is why OpenURL is found there.
        var screens = Screens("screen", "click Canvas/Privacy/Policy", "click Canvas/Privacy/Accept", "screen");
        Assert.Contains("panel Canvas/Privacy: on", screens[0]);
        Assert.Contains("OpenURL https://privacy.example/policy", screens[0]);
        Assert.Contains("panel Canvas/Privacy: off", screens[1]);
        // A fresh run with no Accept click still has the panel off, so the consent is read back
        // from what the earlier run saved.
        Assert.Contains("panel Canvas/Privacy: off", Screens("frames 1", "screen")[0]);
    }

    [Fact]
    public void Gems_skins_the_selected_skin_and_consent_come_back_after_a_restart()
    {
        Screens(FourHundredGemsTwice.Concat(new[] { "click Canvas/Privacy/Accept", "click Canvas/Shop", "frames 1", "click ShopCanvas/Panel/Right", Buy }).ToArray());
        // This second run starts from the prefs file the first run left behind, so gems, skin and
        // consent can only come from that file.
        var screens = Screens("screen", "click Canvas/Shop", "frames 1", "screen");
        Assert.Contains("panel Canvas/Privacy: off", screens[0]);
        Assert.Contains("text Canvas/Gems: 50", screens[0]);
        Assert.Contains("object Player/Skins/Skin1(Clone)", screens[0]);
        Assert.Contains("text ShopCanvas/Panel/Name: Ruby", screens[1]);
        Assert.Contains("text ShopCanvas/Panel/Items/ShopButton(Clone)[1]/Text: 选择", screens[1]);
    }

    [Fact]
    public void A_scene_fades_in_from_opaque_and_SetScene_fades_out_before_loading()
    {
        Ball();
        // On entry the cover is still nearly opaque, and 20 frames later it is clear.
        Assert.Equal(0.9f, Get("FadeCanvas/Fade").GetComponent<Image>().color.a, 2);
        Do("frames 20");
        var fade = Get("FadeCanvas/Fade").GetComponent<Image>();
        Assert.Equal(0, fade.color.a);
        Scr_Fade.SetScene("Game2BallMain");
        Do("frames 5");
        // Going from 0 to 0.5 in five frames is 0.1 a frame, so ten frames reach full cover, and
        // by then a new scene has brought a new Fade image.
        Assert.Equal(0.5f, fade.color.a, 2);
        Do("frames 5");
        var faded = Get("FadeCanvas/Fade").GetComponent<Image>();
        Assert.NotSame(fade, faded);
        Do("frames 11");
        Assert.Equal(0, faded.color.a);
        // Once the new scene has faded in, the cover stops catching clicks.
        Assert.False(faded.raycastTarget);
        Do("load Main", "frames 1", "click Canvas/Game1", "frames 2");
        // Entering the game again through Main leaves the cover clear two frames later, unlike the
        // 0.9 seen on the first entry.
        Assert.Equal(0, Get("FadeCanvas/Fade").GetComponent<Image>().color.a);
    }

    [Fact]
    public void The_music_toggle_flips_the_icon_and_the_volume_and_is_kept()
    {
        Ball();
        Assert.Equal("music on", Get("Canvas/Sound").GetComponent<Image>().sprite.name);
        Do("click Canvas/Sound", "frames 1");
        Assert.Equal("music off", Get("Canvas/Sound").GetComponent<Image>().sprite.name);
        Assert.Equal(0, Get("Music").GetComponent<AudioSource>().volume);
        // After Program.Stop and a new Ball the objects are new, yet the icon stays off, so the
        // choice outlasts the stop.
        Program.Stop();
        Ball();
        Assert.Equal("music off", Get("Canvas/Sound").GetComponent<Image>().sprite.name);
        Do("click Canvas/Sound", "frames 1");
        Assert.Equal(1, Get("Music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void The_button_and_buy_sounds_play()
    {
        Ball();
        Do("click Canvas/FreeGems");
        // Log is the text written so far, so each sound shows up as a PlayOneShot line.
        Assert.Contains("PlayOneShot unlock", Log);
        Do("click Canvas/Shop");
        Assert.Contains("PlayOneShot button", Log);
    }

    [Fact]
    public void The_wall_slides_and_hides_all_but_the_Player_and_the_vacuum_pulls_the_ball_in()
    {
        // One screen, one frame, another screen, then twelve steps of ten frames each: fourteen
        // screens in all.
        var screens = Screens(new[] { "screen", "frames 1", "screen" }.Concat(Steps(12, 10)).ToArray());
        float[] ball = Numbers(screens[0], "object Ball"), pulled = Numbers(screens[1], "object Ball");
        // The expected one-frame pull heads for x 0, z 10 at 15 units a second over a 0.02-second
        // frame; a ball at the origin would move 0.3 along z.
        var step = Vector3.Normalize(new Vector3(-ball[0], 0, 10 - ball[2])) * 15 * 0.02f;
        Assert.Equal(step.x, pulled[0] - ball[0], 0.01f);
        Assert.Equal(step.z, pulled[2] - ball[2], 0.01f);
        // Numbers keeps only values with a decimal point, so [0] is the wall's x, and across all
        // screens it swings out to between 2 and 2.5 on both sides.
        var wall = screens.Select(s => Numbers(s, "object Wall")[0]).ToList();
        Assert.InRange(wall.Min(), -2.5f, -2);
        Assert.InRange(wall.Max(), 2, 2.5f);
        Assert.Contains("object Box: Untagged at (-2.00, 0.00, 0.00)", screens[0]);
        Assert.Contains("panel Box: off", screens[^1]);
        // The space after "played 1" keeps a count such as 10 or 12 from matching.
        Assert.Contains("particles WallParticles: played 1 ", screens[^1]);
        Assert.Contains("object WallParticles: Untagged at (-2.00, 0.00, 0.00)", screens[^1]);
        Assert.All(screens, s => Assert.Contains("object Player: Player", s));
    }

    [Fact]
    public void The_UI_animations_move_as_frames_pass()
    {
        // Fifty one-frame steps and then one 45-frame step: screens[49] is 50 frames in and
        // screens[50] is 95 frames in.
        var screens = Screens(Steps(50, 1).Concat(Steps(1, 45)).ToArray());
        float Max(string line, int number) => screens.Max(s => Numbers(s, line)[number]);
        // On an "at (x, y, z) scale (...)" line, index 3 is the x scale; the popup swells to
        // between 1.15 and 1.2 and is back to 1 at frame 50.
        Assert.InRange(Max("object Canvas/Win/Popup", 3), 1.15f, 1.2f);
        Assert.Contains("object Canvas/Win/Popup: Untagged at (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)", screens[49]);
        Assert.Equal(1.05f, Max("object Canvas/TapToStart", 3), 0.001f);
        Assert.Equal(0.25f, Max("object Water", 1), 0.001f);
        // The ninth number on the Shine line grows by 0.24 each frame, so 49 frames apart gives
        // 11.76.
        Assert.Equal(49 * 0.24f, Numbers(screens[49], "object Canvas/Win/Shine")[8] - Numbers(screens[0], "object Canvas/Win/Shine")[8], 0.01f);
        // More than ten different value sets over the first 50 screens show that the Win image
        // keeps changing.
        Assert.True(screens.Take(50).Select(s => string.Join(" ", Numbers(s, "image Canvas/Win"))).Distinct().Count() > 10);
        Assert.Contains("object Canvas/Perfect: Untagged at (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)", screens[49]);
        // By frame 95 the Perfect object no longer appears in the dump.
        Assert.DoesNotContain("object Canvas/Perfect:", screens[50]);
    }
}
