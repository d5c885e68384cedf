using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BallGameTests : Play
{
    static readonly string[] ToBallGame = { "frames 60", "click Canvas/Home", "frames 2", "click Canvas/Game1", "frames 2" };

    /// <summary>Reaches the ball game in a separate run of example/ and types the commands; what each `screen` showed.</summary>
    string[] Screens(params string[] commands) => Run(ToBallGame.Concat(commands).ToArray()).Split("--- screen").Skip(1).ToArray();

    const string Buy = "click ShopCanvas/Panel/Items/ShopButton(Clone)[1]";
    static readonly string[] FourHundredGemsTwice = Enumerable.Repeat("click Canvas/FreeGems", 4).ToArray();

    [Fact]
    public void The_gem_shop_pages_round_buys_for_750_gems_equips_and_closes()
    {
        var screens = Screens(FourHundredGemsTwice.Concat(new[] {
            "click Canvas/Shop", "frames 1", "screen",
            "click ShopCanvas/Panel/Left", "screen",
            "click ShopCanvas/Panel/Right", "click ShopCanvas/Panel/Right", Buy, "frames 1", "screen",
            "click ShopCanvas/Panel/Right", "click ShopCanvas/Panel/Items/ShopButton(Clone)[2]", "screen",
            "click ShopCanvas/Panel/Left", Buy, "frames 1", "screen",
            "click Canvas/Shop", "frames 1", "screen" }).ToArray());
        Assert.Contains("text ShopCanvas/Panel/Name: Classic", screens[0]);
        Assert.Contains("text ShopCanvas/Panel/Items/ShopButton(Clone)/Text: 选择", screens[0]);
        Assert.Contains("text ShopCanvas/Panel/Name: Gold", screens[1]);
        Assert.Contains("text ShopCanvas/Panel/Items/ShopButton(Clone)[2]/Text: 750", screens[1]);
        Assert.Contains("text ShopCanvas/Panel/Items/ShopButton(Clone)[1]/Text: 选择", screens[2]);
        Assert.Contains("text ShopCanvas/Panel/Gems: 50", screens[2]);
        Assert.Contains("object Player/Skins/Skin1(Clone)", screens[2]);
        Assert.Contains("text ShopCanvas/TIP(Clone)/Text: 钻石不足", screens[3]);
        Assert.Contains("text ShopCanvas/Panel/Gems: 50", screens[3]);
        Assert.Contains("panel ShopCanvas/Panel: off", screens[4]);
        Assert.Contains("text Canvas/Gems: 50", screens[4]);
        Assert.Contains("text ShopCanvas/Panel/Name: Ruby", screens[5]);
    }

    [Fact]
    public void The_ad_buttons_add_twice_the_coin_reward_or_200_gems_and_save_them()
    {
        var screens = Screens("click Canvas/Win/ad_gems", "click Canvas/FreeGems", "screen", "click Canvas/Shop", "frames 1", "screen");
        Assert.Contains("panel Canvas/Win/ad_gems: off", screens[0]);
        Assert.Contains("text ShopCanvas/Panel/Gems: 300", screens[1]);
        Assert.Contains("\"i_money\":300", JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(prefs))["Data"]);
    }

    [Fact]
    public void Accepting_the_privacy_policy_hides_it_for_good()
    {
        var screens = Screens("screen", "click Canvas/Privacy/Policy", "click Canvas/Privacy/Accept", "screen");
        Assert.Contains("panel Canvas/Privacy: on", screens[0]);
        Assert.Contains("OpenURL https://privacy.example/policy", screens[0]);
        Assert.Contains("panel Canvas/Privacy: off", screens[1]);
        Assert.Contains("panel Canvas/Privacy: off", Screens("frames 1", "screen")[0]);
    }

    [Fact]
    public void Gems_skins_the_selected_skin_and_consent_come_back_after_a_restart()
    {
        Screens(FourHundredGemsTwice.Concat(new[] { "click Canvas/Privacy/Accept", "click Canvas/Shop", "frames 1", "click ShopCanvas/Panel/Right", Buy }).ToArray());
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
        Do("frames 20");
        var fade = Get("FadeCanvas/Fade").GetComponent<Image>();
        Assert.Equal(0, fade.color.a);
        Scr_Fade.SetScene("Game2BallMain");
        Do("frames 5");
        Assert.Equal(0.5f, fade.color.a, 2);
        Do("frames 5");
        var faded = Get("FadeCanvas/Fade").GetComponent<Image>();
        Assert.NotSame(fade, faded);
        Do("frames 1");
        Assert.Equal(0.9f, faded.color.a, 2);
        Do("frames 10");
        Assert.Equal(0, faded.color.a);
        Assert.False(faded.raycastTarget);
    }

    [Fact]
    public void The_music_toggle_flips_the_icon_and_the_volume_and_is_kept()
    {
        Ball();
        Assert.Equal("music on", Get("Canvas/Sound").GetComponent<Image>().sprite.name);
        Do("click Canvas/Sound", "frames 1");
        Assert.Equal("music off", Get("Canvas/Sound").GetComponent<Image>().sprite.name);
        Assert.Equal(0, Get("Music").GetComponent<AudioSource>().volume);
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
        Assert.Contains("PlayOneShot unlock", Log);
        Do("click Canvas/Shop");
        Assert.Contains("PlayOneShot button", Log);
    }

    [Fact]
    public void The_wall_hides_all_but_the_Player_and_the_vacuum_pulls_the_ball_in()
    {
        Ball();
        var ball = Get("Ball").GetComponent<Rigidbody>();
        var toCentre = Get("Vacuum").transform.position - ball.transform.position;
        toCentre.y = 0;
        Do("frames 1");
        Assert.Equal(Vector3.Normalize(toCentre) * 15, ball.velocity);
        Do("frames 100");
        Assert.False(Shown("Box"));
        Assert.True(Shown("Player"));
        var particles = Get("WallParticles").GetComponent<ParticleSystem>();
        Assert.Equal(1, particles.plays);
        Assert.Equal(Get("Box").transform.position, particles.transform.position);
    }

    [Fact]
    public void The_UI_animations_move_as_frames_pass()
    {
        Ball();
        Transform popup = Get("Canvas/Win/Popup").transform, tap = Get("Canvas/TapToStart").transform, water = Get("Water").transform, shine = Get("Canvas/Win/Shine").transform;
        var panel = Get("Canvas/Win").GetComponent<Image>();
        Color hue = panel.color;
        foreach (var shown in new[] { popup.gameObject, Get("Canvas/Perfect") })
        {
            shown.SetActive(false);
            shown.SetActive(true);
        }
        float popupMax = 0, tapMax = 0, waterMax = 0, spin = shine.localEulerAngles.z;
        for (int i = 0; i < 50; i++)
        {
            Do("frames 1");
            popupMax = Mathf.Clamp(popup.localScale.x, popupMax, 9);
            tapMax = Mathf.Clamp(tap.localScale.x, tapMax, 9);
            waterMax = Mathf.Clamp(water.position.y, waterMax, 9);
        }
        Assert.InRange(popupMax, 1.15f, 1.2f);
        Assert.Equal(Vector3.one, popup.localScale);
        Assert.Equal(1.05f, tapMax, 3);
        Assert.Equal(0.25f, waterMax, 3);
        Assert.Equal(spin + 12, shine.localEulerAngles.z, 2);
        Assert.NotEqual(hue, panel.color);
        Assert.Equal(Vector3.one, Get("Canvas/Perfect").transform.localScale);
        Do("frames 45");
        Assert.False(Shown("Canvas/Perfect"));
    }
}
