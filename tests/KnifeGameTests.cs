/*
 * Tests that run the knife game in this process and check its scenes, level setup, running,
 * cutting, scoring and combo, hits, win, lose, revive, rewards and saves. The base class starts
 * the game, sends commands, finds objects and keeps Log, the text written so far. Tests that care
 * about one stretch of that text store its length first and then search only what came after.
 * Slice is handed a check that decides when to stop, plus obstacle tags. Saved state is written
 * into the prefs file before a start, or checked after Restart.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KnifeGameTests : Play
{
    /// <summary>The first aim is full at the goal and not one point before.</summary>
    static void AssertGoal(int goal)
    {
        // Points is written directly, so the first aim keeps the goal value for the rest of the
        // test.
        var aim = Get("Canvas/HUD/Aims/AimHolder(Clone)").GetComponent<AimHolder>();
        aim.Points = goal - 1;
        Assert.False(aim.IsFull);
        aim.Points = goal;
        Assert.True(aim.IsFull);
    }

    [Fact]
    public void Splash_wipes_the_first_launch_once_asks_the_backend_then_loads_the_knife_game()
    {
        // The "i:" before the value marks it as an int in the prefs file; the 999 is gone after
        // the splash, since the money then shows 500.
        File.WriteAllText(prefs, "{\"money\":\"i:999\"}");
        Start();
        // At 45 frames the splash is still up and has logged the backend's reply; by 60 frames the
        // knife game is loaded.
        Do("frames 45");
        Assert.Equal("Splash", Scene);
        Assert.Contains("\"is_free\": 1", Log);
        Do("frames 15");
        Assert.Equal("Game1Slice", Scene);
        Assert.Equal("500", Text("Canvas/Money"));
        Do("click Canvas/Menu/WatchAd");
        Restart();
        // The ad's 500 was saved before Restart, so 500 + 500 shows as 1000.
        Assert.Equal("1000", Text("Canvas/Money"));
    }

    [Theory]
    [InlineData("1", false)]
    [InlineData("0", true)]
    public void The_ad_switch_shows_the_loading_cover_unless_free(string isFree, bool cover)
    {
        string switches = prefs + ".switches";
        // The switches file from the test output is copied with is_free set to the case's value
        // and passed with --switches; 1 hides the loading cover and 0 shows it.
        File.WriteAllText(switches, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "switches.json")).Replace("\"is_free\": 1", "\"is_free\": " + isFree));
        Knife("--switches", switches);
        File.Delete(switches);
        Assert.Equal(cover, Shown("Canvas/Loading"));
    }

    [Fact]
    public void Without_the_backend_the_error_is_logged_and_the_cover_shows()
    {
        Knife("--no-backend");
        // The failed request's message goes through LogError, which puts "Error: " in front; with
        // no reply the game falls back to showing the cover.
        Assert.Contains("Error: Connection refused", Log);
        Assert.True(Shown("Canvas/Loading"));
    }

    [Fact]
    public void A_level_starts_with_its_texts_three_aims_a_theme_the_money_the_knife_and_the_settings()
    {
        Knife();
        Assert.Equal("关卡 1", Text("Canvas/Level"));
        Assert.Equal("0", Text("Canvas/HUD/Score"));
        Assert.Equal("x1", Text("Canvas/HUD/Combo"));
        var aims = Program.Children(Get("Canvas/HUD/Aims")).Select(a => a.GetComponent<AimHolder>()).ToList();
        Assert.Equal(3, aims.Count);
        // Child 1 of each aim holds the icon of the food it counts.
        Assert.All(aims, a => Assert.Contains(a.transform.GetChild(1).GetComponent<Image>().sprite.name, new[] { "Apple", "Meat" }));
        // At level 1 the goal is 30.
        AssertGoal(30);
        Assert.Contains(Get("Theme/Background").GetComponent<SpriteRenderer>().sprite.name, new[] { "sky", "sunset" });
        Assert.Equal("500", Text("Canvas/Money"));
        Assert.Equal("Knife 1(Clone)", PlayerKnife.name);
        Assert.True(Get("Canvas/Menu/Haptics").GetComponent<Toggle>().isOn);
        Assert.True(Get("Canvas/Menu/Sounds").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void The_aim_goal_stops_at_160()
    {
        // The level is set to 15 in the prefs file; since levels 1 and 2 give goals of 30 and 40,
        // the test expects the goal at this level to stop at 160.
        File.WriteAllText(prefs, "{\"DelAllData\":\"i:1\",\"level\":\"i:15\"}");
        Knife();
        AssertGoal(160);
    }

    [Fact]
    public void The_run_moves_on_spawns_spaced_objects_and_removes_those_passed()
    {
        Knife();
        float z = Player.transform.position.z;
        Do("frames 50");
        // 50 frames of 0.02 seconds is one second, in which the player moves 3 units.
        Assert.Equal(z + 3, Player.transform.position.z, 2);
        var objects = Program.Children(Get("Objects")).ToList();
        Assert.Equal(9, objects.Count);
        float distance = 0;
        // A gap is measured from z 5 for the first object, otherwise from the object before it.
        // Food is spaced by its own Data.distance, and an obstacle by half of the last food's
        // distance plus 1: after food with distance 4, an obstacle comes 3 further on.
        for (int i = 0; i < objects.Count; i++)
        {
            bool obstacle = objects[i].tag == "Desk" || objects[i].tag == "Metal";
            float gap = objects[i].transform.position.z - (i == 0 ? 5 : objects[i - 1].transform.position.z);
            if (obstacle) Assert.Equal(distance / 2 + 1, gap, 3);
            else Assert.Equal(distance = objects[i].GetComponent<Sliceable>().Data.distance, gap, 3);
            // An obstacle is never first, and the object before one always has a Sliceable.
            Assert.False(obstacle && i > 0 && objects[i - 1].GetComponent<Sliceable>() == null);
        }
        Assert.Equal(90, objects.First(o => o.name == "Meat(Clone)").transform.localEulerAngles.y);
        // After 30 more seconds both platforms have been moved ahead past z 20. Objects more than
        // 5 behind the player are gone, and new ones are ahead.
        Do("frames 1500");
        Assert.True(Get("Platform1").transform.position.z > 20 && Get("Platform2").transform.position.z > 20);
        Assert.All(Program.Children(Get("Objects")), o => Assert.True(o.transform.position.z > Player.transform.position.z - 5));
        Assert.Contains(Program.Children(Get("Objects")), o => o.transform.position.z > Player.transform.position.z + 5);
    }

    [Fact]
    public void The_first_touch_shows_the_HUD_and_the_knife_cuts_flings_colours_scores_and_fills()
    {
        Knife();
        Assert.False(Shown("Canvas/HUD"));
        // The first press shows the HUD and hides the menu.
        Do("down");
        Assert.True(Shown("Canvas/HUD"));
        Assert.False(Shown("Canvas/Menu"));
        Do("frames 150");
        var cut = Engine.All().Where(g => g.tag == "Sliced").ToList();
        Assert.NotEmpty(cut);
        Assert.All(cut, piece => Assert.False(piece.GetComponent<Rigidbody>().isKinematic));
        var colours = Get("Player/Particles").GetComponent<ParticleSystem>().main.startColor;
        // The particle colours equal the colorA and colorB of one of the food assets.
        Assert.Contains(Resources.LoadAll<SliceableData>("Food"), food => food.colorA.Equals(colours.colorMin) && food.colorB.Equals(colours.colorMax));
        Assert.NotEqual("0", Text("Canvas/HUD/Score"));
        Assert.Contains(Program.Children(Get("Canvas/HUD/Aims")), aim => aim.transform.GetChild(0).GetComponent<Image>().fillAmount > 0);
    }

    [Fact]
    public void Each_cut_scores_twice_the_combo_less_one()
    {
        Knife();
        var score = ScoreManager.Instance;
        var particles = Get("Player/Particles").GetComponent<ParticleSystem>();
        int combo = 1, last = 0, cuts = 0, seen = 0;
        Slice(() =>
        {
            // Each new cut, counted by particle plays, adds 2 × combo - 1 at the combo before it:
            // at combo 3, two cuts add 10, so 4 becomes 14.
            Assert.Equal(last + (particles.plays - cuts) * (2 * combo - 1), score.Score);
            // The check stops after three rounds that had new cuts at a combo above 2.
            if (combo > 2 && particles.plays > cuts) seen++;
            (combo, last, cuts) = (score.Combo, score.Score, particles.plays);
            return seen >= 3;
        }, "Desk", "Metal");
    }

    [Fact]
    public void The_combo_rises_to_rage_at_x5_and_drains_a_step_at_a_time_after_release()
    {
        Knife();
        int frames = 0;
        // Slice goes on until rage has lasted more than 20 checks.
        Slice(() => ScoreManager.Instance.Rage && ++frames > 20, "Desk", "Metal");
        var combo = Get("Canvas/HUD/Combo").GetComponent<Text>();
        Assert.Equal("x5", combo.text);
        Assert.Equal(new Color(1, 0.2f, 0.2f), combo.color);
        var anim = Player.GetComponent<Animator>();
        var blur = Get("Player/Blur").GetComponent<SpriteRenderer>();
        // In rage the slicing speed is 1.2, and the blur shows only while the button is held.
        Assert.Equal(1.2f, anim.GetFloat("Slicing Speed"));
        Do("down");
        Assert.True(blur.enabled);
        Do("up");
        Assert.False(blur.enabled);
        // Distinct keeps the order in which values first appear, so the combo has to fall one step
        // at a time from 5 to 1 with no jump.
        var combos = Enumerable.Range(0, 500).Select(_ => { Do("frames 1"); return ScoreManager.Instance.Combo; }).Distinct();
        Assert.Equal(new[] { 5, 4, 3, 2, 1 }, combos);
        Assert.False(ScoreManager.Instance.Rage);
        Assert.Equal(0.8f, anim.GetFloat("Slicing Speed"));
    }

    [Fact]
    public void A_desk_hit_resets_the_combo_shakes_the_camera_and_buzzes()
    {
        Knife();
        Slice(() => Log.Contains("PlayOneShot hit"), "Metal");
        Assert.Equal("x1", Text("Canvas/HUD/Combo"));
        Assert.False(ScoreManager.Instance.Rage);
        // The camera has moved away from its (0, 3, -5) rest point, so it is shaking.
        Assert.NotEqual(new Vector3(0, 3, -5), Get("Main Camera").transform.localPosition);
        // The Android stub logs each call with its arguments, and the activity prints as the class
        // path GetStatic gave it.
        Assert.Contains("Vibrate(com.unity3d.player.UnityPlayer.currentActivity, 300)", Log);
    }

    [Fact]
    public void A_metal_hit_breaks_the_knife_and_loses_and_Restart_plays_the_level_again()
    {
        Knife();
        // key F and 80 frames end the level with a win, so the lose below happens on level 2.
        Do("key F", "frames 80", "click Canvas/UI/Win/Next", "frames 2");
        int mark = Log.Length;
        Slice(() => Log.Contains("PlayOneShot lose"), "Desk");
        // The first lose asks for an ad in slot 1, and the restart below asks for slot 2.
        Assert.Contains("RequestAds ShowNativeInterstitialAd slot 1", Log.Substring(mark));
        Assert.False(Whole);
        float z = Player.transform.position.z;
        Do("up", "frames 70");
        // After the metal hit the player stays put. The Lose panel is not up at 70 frames but is
        // up by 80.
        Assert.Equal(z, Player.transform.position.z);
        Assert.False(Shown("Canvas/UI/Lose"));
        Do("frames 10");
        Assert.True(Shown("Canvas/UI/Lose"));
        mark = Log.Length;
        Do("click Canvas/UI/Lose/Restart", "frames 2");
        Assert.Contains("PlayOneShot button", Log.Substring(mark));
        Assert.Contains("RequestAds ShowNativeInterstitialAd slot 2", Log.Substring(mark));
        Assert.Equal("关卡 2", Text("Canvas/Level"));
        // Restart keeps level 2 and puts the player back near z 0.
        Assert.True(Player.transform.position.z < 1);
    }

    [Fact]
    public void Revive_shows_an_ad_moves_the_trigger_back_mends_the_knife_and_runs_on()
    {
        Knife();
        Slice(() => Log.Contains("PlayOneShot lose"), "Desk");
        Do("up", "frames 80");
        float trigger = Get("Player/Trigger").transform.position.z, z = Player.transform.position.z;
        int mark = Log.Length;
        Do("click Canvas/UI/Lose/Revive");
        // One click gives exactly one button sound line.
        Assert.Single(Log.Substring(mark).Split('\n'), line => line.Contains("PlayOneShot button"));
        Assert.Contains("rewarded ad watched to the end", Log);
        // Reviving moves the trigger 1 back along z and mends the knife, and the player runs on.
        Assert.Equal(trigger - 1, Get("Player/Trigger").transform.position.z, 3);
        Assert.False(Shown("Canvas/UI/Lose"));
        Assert.True(Whole);
        Do("frames 10");
        Assert.True(Player.transform.position.z > z);
    }

    [Fact]
    public void Full_aims_bring_the_finish_line_and_reaching_it_wins_the_level()
    {
        Knife();
        Slice(() => LevelAim.Instance.Complete, "Desk", "Metal");
        Do("up");
        // Waits up to 300 frames for the finish line to appear.
        for (int i = 0; i < 300 && !Engine.All().Any(g => g.name == "Finish(Clone)"); i++) Do("frames 1");
        var finish = Get("Finish(Clone)").transform;
        // The finish line is placed 4 past the farthest object, and after 100 frames no object
        // lies beyond it.
        Assert.Equal(Program.Children(Get("Objects")).Max(o => o.transform.position.z) + 4, finish.position.z, 3);
        Do("frames 100");
        Assert.All(Program.Children(Get("Objects")), o => Assert.True(o.transform.position.z < finish.position.z));
        for (int i = 0; i < 600 && !Log.Contains("PlayOneShot win"); i++) Do("frames 1");
        float z = Player.transform.position.z;
        int score = ScoreManager.Instance.Score;
        Assert.False(Shown("Canvas/UI/Win"));
        Do("frames 80");
        Assert.Equal(z, Player.transform.position.z);
        Assert.True(Shown("Canvas/UI/Win"));
        Assert.Equal("+80", Text("Canvas/UI/Win/Coins"));
        // The win pays 80 coins, so the money goes from 500 to 580; the level text already reads 2
        // before Next.
        Assert.Equal("580", Text("Canvas/Money"));
        Assert.Equal(score.ToString(), Text("Canvas/UI/Win/Score"));
        Assert.Equal("最高分 " + score, Text("Canvas/UI/Win/Best"));
        Assert.Equal("关卡 2", Text("Canvas/Level"));
        // Every aim ends at 30, the level 1 goal.
        Assert.All(Program.Children(Get("Canvas/HUD/Aims")), aim => Assert.Equal(30, aim.GetComponent<AimHolder>().Points));
        Do("click Canvas/UI/Win/Next", "frames 2");
        Assert.Equal("关卡 2", Text("Canvas/Level"));
        // Level 2's goal is 40.
        AssertGoal(40);
    }

    [Fact]
    public void Wins_add_progress_to_a_locked_knife_that_the_claim_button_unlocks()
    {
        Knife();
        Do("key F", "frames 80");
        // One win gives 20%, so the loop keeps winning until the Claim button shows, up to win 9.
        Assert.Equal("20%", Text("Canvas/UI/Win/Reward/Progress"));
        for (int win = 2; win < 10 && !Shown("Canvas/UI/Win/Reward/Claim"); win++) Do("click Canvas/UI/Win/Next", "frames 2", "key F", "frames 80");
        Assert.False(Shown("Canvas/UI/Win/Reward/Bar"));
        string knife = Get("Canvas/UI/Win/Reward/Icon").GetComponent<Image>().sprite.name;
        Do("click Canvas/UI/Win/Reward/Claim");
        // Claiming unlocks, in the knife shop, the knife whose icon the reward showed.
        Assert.Contains(Program.Children(Get("Canvas/KnifeShop/Items")), i => i.GetComponent<ShopItem>().Skin.name == knife && i.GetComponent<ShopItem>().Skin.IsUnlocked);
        Do("click Canvas/KnifeShop/RandomAd", "click Canvas/UI/Win/Next", "frames 2", "key F", "frames 80");
        // Once the claim is made, a later win shows no reward.
        Assert.False(Shown("Canvas/UI/Win/Reward"));
    }

    [Fact]
    public void The_xN_button_pays_the_win_coins_again_for_each_combo_step()
    {
        Knife();
        Slice(() => ScoreManager.Instance.Combo >= 3, "Desk", "Metal");
        Do("key F", "frames 80");
        int combo = int.Parse(Text("Canvas/UI/Win/xN/Text").Substring(1)), money = int.Parse(Text("Canvas/Money"));
        Assert.True(combo >= 3);
        Do("click Canvas/UI/Win/xN");
        // The button pays 80 × (combo - 1) more: at combo 3 that is 160 more, and the coins text
        // shows +240.
        Assert.Equal(money + 80 * (combo - 1), int.Parse(Text("Canvas/Money")));
        Assert.Equal("+" + 80 * combo, Text("Canvas/UI/Win/Coins"));
        Assert.False(Shown("Canvas/UI/Win/xN"));
    }

    [Fact]
    public void Money_best_score_and_level_are_saved_and_survive_a_restart()
    {
        Knife();
        Do("click Canvas/Menu/WatchAd", "down", "frames 150", "up", "key F", "frames 80");
        string best = Text("Canvas/UI/Win/Best");
        Assert.NotEqual("最高分 0", best);
        Restart();
        // The 500 from the ad plus the 80 from the win were saved: 500 + 500 + 80 = 1080.
        Assert.Equal("1080", Text("Canvas/Money"));
        Assert.Equal("关卡 2", Text("Canvas/Level"));
        Do("key F", "frames 80");
        Assert.Equal(best, Text("Canvas/UI/Win/Best"));
    }
}
