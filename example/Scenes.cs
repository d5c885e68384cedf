using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>The scenes, built in code as their scene files would hold them.</summary>
    public static class Scenes
    {
        public static AudioMixer Mixer;

        public static void Register(string backendUrl)
        {
            Engine.AddScene("Splash", () => Splash(backendUrl));
            Engine.AddScene("Main", MainMenu);
            Engine.AddScene("Game1Slice", Game1Slice);
            Engine.AddScene("Game2BallMain", Game2BallMain);
        }

        static void Begin() => Panels.Clear();

        static void Splash(string backendUrl)
        {
            Begin();
            C<MainScenceManager>("Splash");
            C<HttpsMgr>("Splash", "url", backendUrl);
            C<LoadScence>("Splash", "WaitTime", 1f);
        }

        static void MainMenu()
        {
            Begin();
            C<Canvas>("Canvas");
            C<MainScenceManager>("Main", "game_1", C<Button>("Canvas/Game1"), "game_2", C<Button>("Canvas/Game2"));
        }

        static GameObject Prefab(string name, string tag, bool trigger, Vector3 center, Vector3 size)
        {
            var g = new GameObject(name) { tag = tag };
            C<BoxCollider>(g, "isTrigger", trigger, "center", center, "size", size);
            return Engine.Prefab(g);
        }

        static void Game1Slice()
        {
            Begin();
            var desk = Prefab("Desk", "Desk", false, V(0, 0.5f, 0), V(1, 1, 0.2f));
            var metal = Prefab("Metal", "Metal", false, V(0, 0.5f, 0), V(1, 1, 0.2f));
            var finish = Prefab("Finish", "Finish", true, V(0, 1, 0), V(10, 4, 0.5f));
            var aimHolder = new GameObject("AimHolder");
            C<AimHolder>(aimHolder, "fill", C<Image>(Obj("Fill", aimHolder)), "anim", C<Animator>(aimHolder), "icon", C<Image>(Obj("Icon", aimHolder)));
            Engine.Prefab(aimHolder);
            var shopItem = new GameObject("ShopItem");
            C<Image>(shopItem);
            var item = C<ShopItem>(shopItem, "display", Obj("Display", shopItem), "locker", Obj("Locker", shopItem), "iconImage", C<Image>(Obj("Display", shopItem)));
            Engine.Wire(C<Button>(Obj("Display", shopItem)).onClick, item, "Select");
            Engine.Prefab(shopItem);

            C<Canvas>("Canvas");
            C<TIP>("Canvas");
            Panel("Canvas/Loading");
            Panel("Canvas/HUD").SetActive(false);
            C<PanelAnimator>(Panel("Canvas/Menu"), "clips", new[] { ("Close", Obj("Canvas/Menu"), false) });

            // The managers.
            const string gm = "GameManager";
            var ui = C<UIGameplay>("Canvas/UI");
            var game = C<GameManager>(gm, "loading", Obj("Canvas/Loading"), "UIGameplay", ui);
            C<Assets>(gm);
            C<ScoreManager>(gm, "comboWaitTime", 1f, "comboIncreaseSpeed", 1.5f, "levelText", C<Text>("Canvas/Level"), "scoreText", C<Text>("Canvas/HUD/Score"), "comboText", C<Text>("Canvas/HUD/Combo"),
                "comboFill", C<Image>("Canvas/HUD/ComboFill"), "scoreAnim", C<Animator>("Canvas/HUD/Score"), "comboAnim", C<Animator>("Canvas/HUD/Combo"),
                "comboColors", new[] { new Color(1, 1, 1), new Color(1, 1, 1), new Color(0.3f, 0.8f, 1), new Color(0.3f, 1, 0.3f), new Color(1, 0.8f, 0.2f), new Color(1, 0.2f, 0.2f) });
            C<LevelAim>(gm, "aimHolderPanel", Obj("Canvas/HUD/Aims").transform, "aimHolderPrefab", aimHolder);
            C<Wallet>(gm, "moneyText", C<Text>("Canvas/Money"));
            C<SoundManager>(gm, "audioSource", C<AudioSource>(gm), "buttonSound", Clip("button"), "winSound", Clip("win"), "loseSound", Clip("lose"),
                "buySound", Clip("buy"), "notEnoughMoneySound", Clip("not enough money"), "hitSound", Clip("hit"));
            Mixer = new AudioMixer { name = "Mixer" };
            var settings = C<Settings>(gm, "mainMixer", Mixer, "hapticToggle", C<Toggle>("Canvas/Menu/Haptics"), "soundsToggle", C<Toggle>("Canvas/Menu/Sounds"));
            Engine.Wire(C<Toggle>("Canvas/Menu/Haptics").onValueChanged, settings, "HandleHaptics");
            Engine.Wire(C<Toggle>("Canvas/Menu/Sounds").onValueChanged, settings, "HandleSounds");
            C<Vibrate>(gm, "settings", settings);
            C<LifeShowAD>(gm, "m_type", LifeType.START, "m_ADIndex", 3);
            C<LevelTheme>("Theme", "lineRenderer", C<LineRenderer>("Theme/Line"), "bg", C<SpriteRenderer>("Theme/Background"),
                "gradients", new[] { new Gradient(new Color(0.2f, 0.4f, 1), new Color(1, 1, 1)), new Gradient(new Color(1, 0.5f, 0.2f), new Color(1, 1, 0.5f)) },
                "sprites", new[] { Sprite("sky"), Sprite("sunset") });
            C<CameraShake>(Obj("Main Camera").At(0, 3, -5));

            // The player, its knife in front, and the Trigger behind that removes what has been passed.
            var player = Obj("Player");
            player.tag = "Player";
            var body = C<Rigidbody>(player, "isKinematic", true);
            C<BoxCollider>(player, "center", V(0, 0.5f, 0), "size", V(0.5f, 1, 0.5f));
            var knifeCollider = C<BoxCollider>(Obj("Player/Knife").At(0, 0.5f, 0.8f), "isTrigger", true, "size", V(0.6f, 0.6f, 0.6f));
            knifeCollider.enabled = false;
            var knifePos = Obj("Player/KnifePos").At(0, 0.5f, 0.5f);
            var knife = Object.Instantiate(Resources.LoadAll<Skin>("Knives")[0].Prefab, knifePos.transform);
            C<Player>(player, "deathType", Player.DeathType.BreakKnife, "blurEffect", C<SpriteRenderer>("Player/Blur"), "myKnife", knife.GetComponent<Knife>(),
                "anim", C<Animator>(player), "knifeCollider", knifeCollider, "rb", body, "sliceParticles", C<ParticleSystem>("Player/Particles"),
                "hud", Obj("Canvas/HUD"), "menu", Obj("Canvas/Menu"));
            var trigger = Obj("Player/Trigger").At(0, 0, -3);
            C<Rigidbody>(trigger, "isKinematic", true);
            C<BoxCollider>(trigger, "isTrigger", true, "size", V(4, 40, 1));
            C<Trigger>(trigger);

            C<Generator>("Generator", "obstacles", new[] { desk, metal }, "finishPrefab", finish, "sPosition", Obj("SpawnPoint").At(0, 0, 5).transform, "nObjectsLive", 8);
            Obj("Platform1");
            Obj("Platform2").At(0, 0, 20);
            Obj("Objects");

            // The shops, sharing the player's knife holder.
            var knifeShop = Shop<KnifeShopManager>("KnifeShop", "Knives", shopItem);
            Engine.Set(knifeShop, "playerKnifePos", knifePos.transform);
            var specialShop = Shop<SpecialShopManager>("SpecialShop", "Special", shopItem);
            Engine.Set(specialShop, "playerKnifePos", knifePos.transform);
            var foodShop = Shop<FoodShopManager>("FoodShop", "Food", shopItem);
            RandomButtons(knifeShop, "Canvas/KnifeShop");
            RandomButtons(specialShop, "Canvas/SpecialShop");
            RandomButtons(foodShop, "Canvas/FoodShop");

            // The win and lose panels, shown by the UI's animator, and the buttons.
            var win = Panel("Canvas/UI/Win");
            var lose = Panel("Canvas/UI/Lose");
            win.SetActive(false);
            lose.SetActive(false);
            var clips = new[] { ("Win", win, true), ("Lost", lose, true), ("Revive", lose, false) };
            C<UIGameplay>("Canvas/UI", "anim", C<PanelAnimator>("Canvas/UI", "clips", clips), "currentScore", C<Text>("Canvas/UI/Win/Score"), "bestScore", C<Text>("Canvas/UI/Win/Best"),
                "dioEarned", C<Text>("Canvas/UI/Win/Coins"), "ClaimxNCoin", C<Button>(Panel("Canvas/UI/Win/xN")), "rewardPanel", Panel("Canvas/UI/Win/Reward"),
                "curKnife", C<Image>("Canvas/UI/Win/Reward/Icon"), "curProgressTxt", C<Text>(Panel("Canvas/UI/Win/Reward/Progress")),
                "curProgressImg", C<Image>(Panel("Canvas/UI/Win/Reward/Bar")), "claimReward", C<Button>(Panel("Canvas/UI/Win/Reward/Claim")), "shopManager", knifeShop);
            C<Text>("Canvas/UI/Win/xN/Text");
            var next = C<anim_button>("Canvas/UI/Win/Next");
            Engine.Wire(next.methods, game, "NextLevel");
            Engine.Wire(next.methods, next, "ShowInterstitial");
            Click("Canvas/UI/Lose/Restart", game, "Restart");
            Engine.Wire(C<Button>("Canvas/UI/Lose/Restart").onClick, C<ButtonHelper>("Canvas/UI/Lose/Restart"), "ShowInterstitial");
            Click("Canvas/UI/Lose/Revive", game, "Revive");
            C<ButtonHelper>("Canvas/UI/Lose/Revive");
            Click("Canvas/Menu/WatchAd", game, "WatchAd");
            C<ButtonHelper>("Canvas/Menu/WatchAd");
            Engine.Wire(C<anim_button>("Canvas/Home").methods, game, "LoadScence", "Main");
            C<BackPressBtn>("Canvas/Back");
        }

        static T Shop<T>(string name, string folder, GameObject shopItem) where T : ShopManager =>
            C<T>("Canvas/" + name, "shopName", name, "itemsAdrese", folder, "shopItemPrefab", shopItem,
                "selector", Panel("Canvas/" + name + "/Selector").transform, "itemHolder", Obj("Canvas/" + name + "/Items").transform);

        static void RandomButtons(ShopManager shop, string path)
        {
            var random = C<RandomSkin>(path + "/Random", "shopManager", shop);
            Click(path + "/Random", random, "GetRandomSkin");
            Click(path + "/RandomAd", random, "GetRandomSkinByAd");
        }

        static void Game2BallMain()
        {
            Begin();
            var skins = new GameObject[3];
            string[] names = { "Classic", "Ruby", "Gold" };
            for (int i = 0; i < skins.Length; i++)
            {
                skins[i] = new GameObject("Skin" + i);
                C<str_name>(skins[i], "skinName", names[i]);
                Engine.Prefab(skins[i]);
            }
            var shopButton = new GameObject("ShopButton");
            C<Button>(shopButton);
            C<Image>(shopButton);
            C<Text>(Obj("Text", shopButton));
            C<Image>(Obj("Gem", shopButton));
            Engine.Prefab(shopButton);

            C<AudioSource>("Music");
            C<SoundManager2>("Music", "m_AudioSprite", new[] { Sprite("music on"), Sprite("music off") });

            var player = Obj("Player").At(2, 0, 0);
            player.tag = "Player";
            C<BoxCollider>(player);
            Panel("ShopCam").SetActive(false);

            // The shop's own canvas; its panel hides itself once built.
            C<Canvas>("ShopCanvas");
            C<TIP>("ShopCanvas");
            Panel("ShopCanvas/Panel");
            var shop = C<scr_Shop>("ShopCanvas/Panel/Shop", "pref_skins", skins, "pref_shopButton", shopButton, "tr_parent", Obj("ShopCanvas/Panel/Items").transform,
                "obj_shopCam", Obj("ShopCam"), "obj_otherCanvas", Obj("Canvas"), "tr_player", Obj("Player/Skins").transform,
                "txt_name", C<Text>("ShopCanvas/Panel/Name"), "spr_select", Sprite("select"), "spr_buy", Sprite("buy"));
            C<Text>("ShopCanvas/Panel/Name/Shadow");
            C<UpdateValue>(C<Text>("ShopCanvas/Panel/Gems").gameObject);
            Click("ShopCanvas/Panel/Left", shop, "ChangeSkinSelection", false);
            Click("ShopCanvas/Panel/Right", shop, "ChangeSkinSelection", true);

            Panel("Canvas");
            C<scr_Game>("Game", "CoinReward_", 50, "txt_gems_", C<Text>("Canvas/Gems"));
            C<UpdateValue>("Canvas/Gems");
            C<AudioSource>("Game");
            var sounds = C<scr_Sounds>("Game", "ac_but_", Clip("button"), "ac_unlock_", Clip("unlock"));
            var open = Click("Canvas/Shop", Obj("ShopCanvas/Panel"), "SetActive", true);
            Engine.Wire(open.onClick, Obj("ShopCam"), "SetActive", true);
            Engine.Wire(open.onClick, Obj("Canvas"), "SetActive", false);
            Engine.Wire(open.onClick, sounds, "Button");
            C<Image>("Canvas/Win");
            C<anim_winPanel>("Canvas/Win", "win", true);
            C<anim_winshine>("Canvas/Win/Shine");
            C<anim_Popup>("Canvas/Win/Popup");
            Click("Canvas/Win/ad_gems", C<ButtonAD>(Panel("Canvas/Win/ad_gems")), "OnClick", 3);
            var freeGems = Click("Canvas/FreeGems", C<ButtonAD>("Canvas/FreeGems"), "OnClick", 4);
            Engine.Wire(freeGems.onClick, sounds, "BuyButton");
            C<anim_PopupText>(C<Text>("Canvas/Perfect").gameObject);
            C<anim_taptostart>("Canvas/TapToStart");
            C<anim_water>("Water");

            var privacy = C<Scr_PP>(Panel("Canvas/Privacy"));
            Click("Canvas/Privacy/Accept", privacy, "Accept");
            Click("Canvas/Privacy/Policy", privacy, "PrivacyPolicy");
            C<Button>("Canvas/Sound");
            C<Image>("Canvas/Sound");
            C<SoundToggle>("Canvas/Sound");
            C<Image>("FadeCanvas/Fade", "color", new Color(0, 0, 0, 0));
            C<Scr_Fade>("FadeCanvas/Fade");

            // A wall sliding across the Player and a box; a vacuum with a ball inside it.
            C<BoxCollider>(Obj("Wall"), "isTrigger", true, "size", V(1, 2, 1));
            C<Rigidbody>("Wall", "isKinematic", true);
            C<scr_wall>("Wall", "ps", C<ParticleSystem>("WallParticles"));
            C<BoxCollider>(Panel("Box").At(-2, 0, 0), "size", V(0.5f, 0.5f, 0.5f));
            C<BoxCollider>(Obj("Vacuum").At(0, 0, 10), "isTrigger", true, "size", V(6, 2, 6));
            C<scr_Staubsauger>("Vacuum");
            var ball = Obj("Ball").At(2, 0, 11);
            ball.tag = "Ball";
            C<Rigidbody>(ball, "useGravity", false);
            C<BoxCollider>(ball, "size", V(0.5f, 0.5f, 0.5f));
        }
    }
}
