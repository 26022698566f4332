// Plays the engine's part of loading the game's scene: every object the scripts name, with the
// fields they read, built under an inactive root, prefabs registered with Resources, then the root
// is activated so the behaviours wake. The art is blank: sprites are named placeholders.
using UnityEngine;

/// <summary>
/// Everything is built in the single Build call. Each private helper makes one kind of object and
/// returns it for further wiring.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// This point is 20 units right of the origin, while the camera sees x from -1.6 to 1.6. A
    /// screen moved here fails InView, so taps on its buttons are refused and show leaves it out.
    /// </summary>
    static readonly Vector3 offScreen = new Vector3(20f, 0f, 0f);

    public static void Build()
    {
        // The scene root stays inactive while components are added and their fields assigned. It
        // is activated only at the end of Build, after the prefabs and levels exist.
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        // The prefab root is never activated in this code, so nothing under it is active in the
        // hierarchy, and Named and EnabledCollider cannot find it.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        // The camera sits at z -10, in front of every object built here, all of which have z from
        // -5 to 6.
        var cameraObject = Obj("Main Camera", scene, 0, 0, -10);
        // The tag is what lets Camera.main find this camera; CommandDriver uses Camera.main for
        // every press and visibility check.
        cameraObject.tag = "MainCamera";
        var camera = cameraObject.AddComponent<Camera>();
        // A half height of 2.4 with aspect 2/3 gives a view 4.8 high and 3.2 wide about the
        // origin. The borders, the touch area and the screen backgrounds are all sized to match.
        camera.orthographicSize = 2.4f;
        camera.aspect = 2f / 3f;

        var controllerObject = Obj("GameController", scene, 0, 0);
        var game = controllerObject.AddComponent<GameController>();
        var music = controllerObject.AddComponent<AudioSource>();
        music.clip = Clip("Music");
        game.roundWonSound = Clip("RoundWon");
        game.fail1Sound = Clip("Fail1");
        game.fail2Sound = Clip("Fail2");
        game.button1 = Clip("Button1");
        game.button2 = Clip("Button2");
        game.buttonUp = Clip("ButtonUp");
        game.buttonDown = Clip("ButtonDown");
        game.mineExplodeAudio = Clip("MineExplode");
        game.freezeMineExplodeAudio = Clip("FreezeMineExplode");
        game.bumperAudio = Clip("Bumper");
        game.level = 1;
        game.coins = 10;
        game.possibleBitPointsPerLevel = 100;
        // This must be set before the level generator further down copies it.
        game.numberOfObstacles = 2;
        game.iosRateURL = "https://example.com/rate-ios";
        game.androidRateURL = "https://example.com/rate";

        // Title
        var title = Screen("TitleScreen", scene);
        // Title buttons sit at z -1, and the title screen is the only screen built without a
        // background collider.
        game.titleScreen = title;
        game.startLevelText = Text("StartLevelText", title, 0, 1.2f);
        game.skipCountText = Text("SkipCountText", title, 0, -2.1f);
        Button("Start", title, 0, 0.3f, -1, controllerObject, "StartGame");
        Button("Settings", title, -0.8f, -0.5f, -1, controllerObject, "ShowSettingsScreen");
        Button("Shop", title, 0.8f, -0.5f, -1, controllerObject, "ShowShoppingScreen");
        var tutorialButton = Box("Tutorial", title, 0, -1.1f, -1).AddComponent<TouchButtonNew>();
        // This button receives its target as a name string, which matches the controller object's
        // name set above.
        tutorialButton.messageReceiver = "GameController";
        tutorialButton.message = "ShowTutorialScreen";
        Box("Website", title, 0, -1.7f, -1).AddComponent<OpenURLButton>().URL = "https://example.com";
        var character = Sprite("TitleCharacter", title, 0, 1.8f);
        character.AddComponent<Animator>();
        character.AddComponent<AudioSource>();
        character.AddComponent<SpeechController>().title1 = Clip("Title1");

        // Tutorial
        var tutorial = Screen("TutorialScreen", scene, -2.5f);
        // Overlay backgrounds sit at -2.5 for screens whose buttons are at -3, and at -1.5 for
        // screens whose buttons are at -2, just behind the buttons in each case.
        game.tutorialScreen = tutorial;
        var tutorialScreen = tutorial.AddComponent<TutorialScreen>();
        tutorialScreen.screenTextObject = Text("TutorialText", tutorial, 0, 0, "Hold anywhere to flip the walls.").gameObject;
        tutorialScreen.upLimit = 20;
        // The arrows send their messages to the tutorial screen object itself, which holds
        // TutorialScreen, not to the controller.
        Button("TutorialUp", tutorial, 1.3f, 0.5f, -3, tutorial, "UpButton");
        Button("TutorialDown", tutorial, 1.3f, -0.5f, -3, tutorial, "DownButton");
        Button("TutorialClose", tutorial, 0, -2f, -3, controllerObject, "CloseTutorialScreen");

        // Settings
        var settings = Screen("SettingsScreen", scene, -2.5f);
        game.settingsScreen = settings;
        Button("AudioToggle", settings, -0.6f, 0.5f, -3, controllerObject, "ToggleAudio");
        // Each on and off icon pair overlaps at one position.
        game.audioOnIcon = Sprite("AudioOnIcon", settings, -0.6f, 1f);
        game.audioOffIcon = Sprite("AudioOffIcon", settings, -0.6f, 1f);
        Button("MusicToggle", settings, 0.6f, 0.5f, -3, controllerObject, "ToggleMusic");
        game.musicOnIcon = Sprite("MusicOnIcon", settings, 0.6f, 1f);
        game.musicOffIcon = Sprite("MusicOffIcon", settings, 0.6f, 1f);
        Button("SettingsClose", settings, 0, -2f, -3, controllerObject, "CloseSettingsScreen");

        // Shop
        var shop = Screen("ShopScreen", scene, -2.5f);
        game.shoppingScreen = shop;
        // Each row gets cost and value arrays of equal length, one entry per step. Acceleration
        // costs 5, 10, 20, 40 and 80 and shows 10 to 18. The skip pack is the only consumable,
        // with a single cost of 10 for 1.
        Upgrade("AccelUpgrade", shop, 1.5f, controllerObject, "IncreaseAccelCountdown", false, new[] { 5, 10, 20, 40, 80 }, new[] { 10, 12, 14, 16, 18 });
        Upgrade("LivesUpgrade", shop, 0.8f, controllerObject, "UpgradeLivesPowerup", false, new[] { 5, 10, 20, 40, 80 }, new[] { 1, 2, 3, 4, 5 });
        Upgrade("CutterUpgrade", shop, 0.1f, controllerObject, "UpgradeBitCutterPowerup", false, new[] { 5, 10, 20, 40, 80 }, new[] { 25, 30, 35, 40, 50 });
        Upgrade("SkipPack", shop, -0.6f, controllerObject, "IncreaseSkipCountBy", true, new[] { 10 }, new[] { 1 });
        var coinPack = Box("CoinPack", shop, 0, -1.3f, -3);
        coinPack.AddComponent<AudioSource>();
        coinPack.AddComponent<PurchaseButton>().buttonSound = Clip("CoinPack");
        // The store listener and handler sit at the shop's origin with no collider, so there is
        // nothing on them to tap.
        Obj("StoreKitEventListener", shop, 0, 0).AddComponent<StoreKitEventListener>();
        Obj("PurchaseHandler", shop, 0, 0).AddComponent<PurchaseHandler>();
        Button("ShopClose", shop, 0, -2f, -3, controllerObject, "CloseShoppingScreen");

        // Failed
        var failed = Screen("FailedScreen", scene, -1.5f);
        game.failedScreen = failed;
        var failedScreen = failed.AddComponent<FailedScreen>();
        // Both faces overlap at one spot; only the yellow one starts active.
        failedScreen.yellowFace = Sprite("YellowFace", failed, 0, 2f);
        failedScreen.redFace = Sprite("RedFace", failed, 0, 2f);
        failedScreen.redFace.SetActive(false);
        game.failedText = Text("FailedText", failed, 0, 1.5f);
        game.failedMessageText = Text("FailedMessageText", failed, 0, 0.9f);
        game.failedAttemptsText = Text("FailedAttemptsText", failed, 0, 0.3f);
        var tryAgain = Button("TryAgain", failed, 0, -0.4f, -2, controllerObject, "TryAgain");
        // The label is a child of the Try Again button, so it moves and hides with it.
        game.failedButtonText = Text("FailedButtonText", tryAgain, 0, 0);
        failedScreen.buttonBackground = Sprite("TryAgainBackground", tryAgain, 0, 0).GetComponent<SpriteRenderer>();

        var skipObject = Box("SkipButton", failed, -0.8f, -1.3f, -2);
        var skip = skipObject.AddComponent<SkipButton>();
        skip.assistCountText = Text("SkipRemainingText", failed, -0.8f, -1.7f);
        skip.buttonBackground = Sprite("SkipButtonBackground", skipObject, 0, 0);
        // These two colours are handed to SkipButton for its enabled and disabled looks.
        skip.buttonEnabledColor = new Color(0, 0.8f, 0);
        skip.buttonDisabledColor = new Color(0.5f, 0.5f, 0.5f);
        skip.timerLine = Sprite("SkipTimerLine", skipObject, 0, -0.25f);
        skip.timeBetweenUsesInMinutes = 30;
        // The prompt hangs under the failed screen, but its Yes and No send Activate and Decline
        // to the skip button's object.
        skip.acceptPrompt = Prompt("SkipPrompt", failed, skipObject, "Use a skip?");

        var assistObject = Box("SkipLevelAssist", failed, 0.8f, -1.3f, -2);
        var assist = assistObject.AddComponent<AssistButton>();
        assist.assistType = AssistButton.AssistType.SkipLevel;
        assist.assistCount = 1;
        assist.assistCountText = Text("AssistCountText", failed, 0.8f, -1.7f);
        assist.timerLine = Sprite("AssistTimerLine", assistObject, 0, -0.25f);
        // A zero x scale starts this timer line empty; the skip button's line keeps scale 1.
        assist.timerLine.transform.localScale = new Vector3(0, 1, 1);
        assist.timeBetweenUsesInMinutes = 60;
        assist.acceptPrompt = Prompt("AssistPrompt", failed, assistObject, "Skip this level?");

        // Next level
        var next = Screen("NextLevelScreen", scene, -1.5f);
        game.nextLevelScreen = next;
        game.nextLevelTitleText = Text("NextLevelTitleText", next, 0, 1.8f);
        game.nextLevelText = Text("NextLevelText", next, 0, 1.3f);
        game.bitPointsEarnedText = Text("BitPointsEarnedText", next, 0, 0.8f);
        game.totalBitPointsText = Text("TotalBitPointsText", next, 0, 0.4f);
        game.leaderboardTotalScoreText = Text("TotalScoreText", next, 0, 0);
        game.leaderboardRankText = Text("RankText", next, 0, -0.3f);
        Button("Next", next, 0, -0.9f, -2, controllerObject, "StartNextLevel");
        Button("Twitter", next, -1f, -1.6f, -2, controllerObject, "ShareTwitter");
        Button("Facebook", next, 0, -1.6f, -2, controllerObject, "ShareFacebook");
        Button("Leaderboard", next, 1f, -1.6f, -2, controllerObject, "ViewLeaderBoard");

        // Pause and rate
        var pause = Screen("PauseScreen", scene, -1.5f);
        game.pauseScreen = pause;
        // The pause and rate texts get fixed words here, while most other texts start empty.
        Text("PausedText", pause, 0, 1f, "Paused");
        Button("Resume", pause, 0, 0, -2, controllerObject, "Resume");
        var rate = Screen("RateScreen", scene, -2.5f);
        game.rateScreen = rate;
        Text("RateText", rate, 0, 1f, "Enjoying the game? Rate it!");
        Button("RateYes", rate, -1f, 0, -3, controllerObject, "YesRate");
        Button("RateNo", rate, 0, 0, -3, controllerObject, "NoRate");
        Button("RateMaybe", rate, 1f, 0, -3, controllerObject, "MaybeRate");

        // HUD
        var hud = Obj("HUD", scene, 0, 0);
        // The HUD is not made with Screen, so it stays at the origin in view and its texts and
        // buttons are seen from the start.
        game.levelText = Text("LevelText", hud, -1.1f, 2.2f);
        game.bitsText = Text("BitsText", hud, 0, 2.2f);
        game.coinsText = Text("CoinsText", hud, 1.1f, 2.2f);
        game.timerText = Text("TimerText", hud, 0, 1.7f);
        game.timerLine = Obj("TimerLine", hud, 0, 2f);
        // A scale of 27 across x stretches the line and its child sprite.
        game.timerLine.transform.localScale = new Vector3(27, 1, 1);
        var timerLine = game.timerLine.AddComponent<TimerLineControl>();
        timerLine.lineSprite = Sprite("TimerLineSprite", game.timerLine, 0, 0);
        timerLine.color1 = new Color(0, 0.8f, 0);
        timerLine.color2 = Color.yellow;
        timerLine.color3 = Color.red;
        var lives = Obj("Lives", hud, 0, 0).AddComponent<LivesManager>();
        lives.life = new GameObject[5];
        // Five icons, all named LifeIcon, are spaced 0.2 apart from x -1.4 to -0.6. Named and show
        // can find them only by that shared name.
        for (int i = 0; i < 5; i++)
        {
            lives.life[i] = Sprite("LifeIcon", hud, -1.4f + i * 0.2f, -2.2f);
        }
        // The pause button sits at z 0, in front of the touch area.
        Button("Pause", hud, 1.3f, -2.2f, 0, controllerObject, "PauseGame");
        Sprite("FadingSprite", hud, 0, -1.9f).AddComponent<SpriteFader>();
        // At z 5 the touch area lies behind every button and screen background. Its collider
        // covers the whole 3.2 by 4.8 view, and the tag marks it for lookup by tag.
        var touchArea = Box("GameTouchArea", hud, 0, 0, 5);
        touchArea.tag = "GameTouchArea";
        touchArea.GetComponent<BoxCollider>().size = new Vector3(3.2f, 4.8f, 1);

        // Bits, pickups and prizes
        var bits = Obj("BitsManager", scene, 0, 0).AddComponent<BitsManager>();
        // Bit templates live under the inactive prefab root. The good one is tagged GoodBit and
        // the bad one Bits, and only the bad one is registered with Resources, under the name
        // BadBit.
        bits.goodbit = Bit("GoodBit", "GoodBit", prefabs, true);
        bits.badbit = Bit("BadBit", "Bits", prefabs, false);
        Resources.Register("BadBit", bits.badbit);
        // Built far out of view; see GiftTarget below.
        GiftTarget(scene);
        Gift(scene, controllerObject);

        // The rest of the scene's components
        var colors = Obj("ColorManager", scene, 0, 0).AddComponent<GameElementsColorManager>();
        colors.myCamera = camera;
        // Six dark colours, given to the colour manager as one array.
        colors.color1 = new[] { new Color(0.1f, 0.1f, 0.2f), new Color(0.1f, 0.2f, 0.1f), new Color(0.2f, 0.1f, 0.1f), new Color(0.2f, 0.2f, 0.1f), new Color(0.2f, 0.1f, 0.2f), new Color(0.1f, 0.2f, 0.2f) };
        var ads = Obj("AdManager", scene, 0, 0).AddComponent<AdManager>();
        ads.maxGameCountBeforeAds = 3;
        ads.androidGameID = "test";
        var sheet = Obj("SocialSheet", scene, 0, 0).AddComponent<SocialSheet>();
        sheet._logo = new Texture2D { name = "Logo" };
        sheet.shareURL = "https://example.com/share";
        Obj("Analytics", scene, 0, 0).AddComponent<UnityAnalyticsIntegration>();
        Obj("LevelJumper", scene, 0, 0).AddComponent<LevelJumper>();
        var generator = Obj("LevelGeneratorTest", scene, 0, 0).AddComponent<LevelGeneratorTest>();
        // These are read from the controller once, here. numberOfObstacles is 2 from above, and
        // the wall counts take whatever the controller holds at this point.
        generator.numberOfOuterWalls = game.numberOfOuterWalls;
        generator.numberOfInnerWalls = game.numberOfInnerWalls;
        generator.numberOfObstacles = game.numberOfObstacles;
        Obj("PlatformManager", scene, 0, 0).AddComponent<PlatformManager>().isAvailableAndroid = true;
        Obj("WebView", scene, 0, 0).AddComponent<WebViewTest>();
        // At z 6 the background lies behind even the touch area, and it is set to sorting layer
        // Background at order -1.
        var background = Sprite("Background", scene, 0, 0, 6).AddComponent<SetSortingLayer>();
        background.sortingLayerName = "Background";
        background.sortingOrder = -1;

        // Levels are added before activation, so everything they register exists when the
        // behaviours wake.
        Levels(prefabs);
        scene.SetActive(true);
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0)
    {
        var go = new GameObject(name);
        // The parent is set before the local position, so x, y and z are offsets from the parent.
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static AudioClip Clip(string name)
    {
        // A blank clip that carries only a name, which is enough to tell clips apart in output.
        return new AudioClip { name = name };
    }

    // A screen starts off view; an overlay's background, just behind its buttons, keeps touches
    // from what lies under it.
    static GameObject Screen(string name, GameObject scene, float backgroundDepth = float.NaN)
    {
        var screen = Obj(name, scene, 0, 0);
        // The position is set in world space after parenting, so the screen and all its children
        // move off view together.
        screen.transform.position = offScreen;
        if (!float.IsNaN(backgroundDepth))
        {
            // The background is a view-sized 3D box instead of the button size. The NaN default
            // means no background.
            Box(name + "Background", screen, 0, 0, backgroundDepth).GetComponent<BoxCollider>().size = new Vector3(3.2f, 4.8f, 1);
        }
        return screen;
    }

    static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
    {
        // Text sits at z -0.1, just in front of its parent, and starts empty unless words are
        // passed.
        var mesh = Obj(name, parent, x, y, -0.1f).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static GameObject Sprite(string name, GameObject parent, float x, float y, float z = 0)
    {
        var go = Obj(name, parent, x, y, z);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Box(string name, GameObject parent, float x, float y, float z)
    {
        var go = Obj(name, parent, x, y, z);
        // Buttons use a 3D BoxCollider of 0.5 by 0.4, while game pieces use BoxCollider2D; hit and
        // leave look only for the 2D kind.
        go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.4f, 1);
        return go;
    }

    static GameObject Button(string name, GameObject parent, float x, float y, float z, GameObject target, string message)
    {
        var go = Box(name, parent, x, y, z);
        var button = go.AddComponent<TouchButton>();
        // TouchButton is given the object and the message name it is wired to.
        button.buttonTriggerObject = target;
        button.message = message;
        return go;
    }

    // A yes / no prompt that starts hidden; its buttons call Activate and Decline on the owner.
    static GameObject Prompt(string name, GameObject screen, GameObject owner, string question)
    {
        // At z -4 the prompt and its buttons sit in front of the failed screen's other buttons at
        // -2.
        var prompt = Obj(name, screen, 0, 0, -4);
        Text(name + "Text", prompt, 0, 0.5f, question);
        Button(name + "Yes", prompt, -0.5f, -0.3f, 0, owner, "Activate");
        Button(name + "No", prompt, 0.5f, -0.3f, 0, owner, "Decline");
        // The prompt is deactivated after its children exist, so all of them are hidden with it;
        // show can still inspect them by name.
        prompt.SetActive(false);
        return prompt;
    }

    static void Upgrade(string name, GameObject shop, float y, GameObject target, string message, bool consumable, int[] costs, int[] values)
    {
        // Rows share x 0 and differ only in y. Their four texts sit at x -1.2, -0.4, 0.4 and 1.2
        // relative to the row.
        var go = Box(name, shop, 0, y, -3);
        go.AddComponent<AudioSource>();
        var button = go.AddComponent<StorePurchaseButton>();
        button.buttonTriggerObject = target;
        button.message = message;
        button.consumable = consumable;
        button.upgradeCost = costs;
        button.currentValue = values;
        button.buttonSound = Clip("Purchase");
        button.failedButtonSound = Clip("PurchaseFailed");
        button.costText = Text(name + "Cost", go, -1.2f, 0);
        button.currentValueText = Text(name + "Value", go, -0.4f, 0);
        button.newValueText = Text(name + "Next", go, 0.4f, 0);
        button.upgradeCountText = Text(name + "Count", go, 1.2f, 0);
    }

    static GameObject Bit(string name, string tag, GameObject prefabs, bool good)
    {
        var go = Obj(name, prefabs, 0, 0);
        // The tag sets which bit a rule applies to; the explode effect in Levels acts on objects
        // tagged Bits.
        go.tag = tag;
        var bit = go.AddComponent<BitController>();
        bit.goodbit = good;
        // The collider starts disabled, so EnabledCollider passes over a bit until something
        // enables it.
        go.AddComponent<BoxCollider2D>().enabled = false;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<ParticleSystem>();
        go.AddComponent<Renderer>();
        go.AddComponent<AudioSource>();
        bit.bounceSound = Clip("Bounce");
        bit.explodeSound = Clip("Explode");
        bit.sprite = Sprite(name + "Sprite", go, 0, 0);
        bit.freezeSprite = Sprite("FreezeSprite", go, 0, 0);
        bit.splitSprite = Sprite("SplitSprite", go, 0, 0);
        bit.unbreakableSprite = Sprite("ShieldSprite", go, 0, 0);
        // Only the named sprite starts active; the freeze, split and shield overlays start hidden.
        bit.freezeSprite.SetActive(false);
        bit.splitSprite.SetActive(false);
        bit.unbreakableSprite.SetActive(false);
        if (good)
        {
            // Only the good bit gets a trail, drawn in the Bits sorting layer at order 1.
            go.AddComponent<TrailRenderer>();
            var trail = go.AddComponent<TrailSortingLayer>();
            trail.sortingLayerName = "Bits";
            trail.sortingOrder = 1;
        }
        return go;
    }

    // The power-ups in the order GiftTarget reads them: skip level, bit cutter, extra life,
    // unbreakable good bit, gift.
    static void GiftTarget(GameObject scene)
    {
        // Placed at 1000, 1000, far out of view, with a trigger collider.
        var go = Obj("GiftTarget", scene, 1000, 1000);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<AudioSource>();
        var target = go.AddComponent<GiftTarget>();
        target.hitSound = Clip("PowerUpHit");
        target.coinHitSound = Clip("CoinHit");
        target.coin = Sprite("Coin", go, 0, 0);
        string[] names = { "SkipLevelPowerUp", "BitCutterPowerUp", "ExtraLifePowerUp", "UnbreakablePowerUp", "GiftPowerUp" };
        // The array is sized from the names list, five entries.
        target.PowerUps = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            target.PowerUps[i] = Sprite(names[i], go, 0, 0);
        }
        // ResetPowerUps is called only once PowerUps holds all five sprites, and while the scene
        // is still inactive.
        target.ResetPowerUps();
    }

    static void Gift(GameObject scene, GameObject controllerObject)
    {
        // The gift sits at z -5, in front of the screens, and holds seven prizes as children.
        var go = Obj("Gift", scene, 0, 0, -5);
        var gift = go.AddComponent<Gift>();
        gift.Prizes = new[]
        {
            Prize("CoinPrize", go, "Here are 10 coins!", "AddCoin", 10),
            Prize("LifePrize", go, "", "AddLife", 0),
            Prize("ShieldPrize", go, "A shield for the good bit!", "MakeGoodbitUnbreakableThisRound", 0),
            Prize("HalfPrize", go, "Break half the bits?", "DestroyHalfWhiteBits", 0),
            Prize("AllBitsPrize", go, "Break all the bits?", "DestroyAllBits", 0),
            Prize("SkipPrize", go, "Skip this level?", "SkipLevel", 0),
            Prize("DealPrize", go, "A deal for you!", "AcceptDeal", 0)
        };
        // Each prize's children are, in creation order, its text, then AcceptGift, then
        // DeclineGift, so GetChild 0, 1 and 2 pick those out for LifePrize.
        var life = gift.Prizes[1].AddComponent<AddLife>();
        life.messageText = gift.Prizes[1].transform.GetChild(0).GetComponent<TextMesh>();
        life.acceptButtonText = Text("AcceptText", gift.Prizes[1].transform.GetChild(1).gameObject, 0, 0);
        life.declineButtonText = Text("DeclineText", gift.Prizes[1].transform.GetChild(2).gameObject, 0, 0);
        // The HalfPrize and SkipPrize accept boxes get a second GiftAcceptButton, with
        // EmptyAcceptGift and amount 0, alongside the one made by Prize.
        AcceptButton(gift.Prizes[3].transform.GetChild(1).gameObject, go, "EmptyAcceptGift", 0);
        AcceptButton(gift.Prizes[5].transform.GetChild(1).gameObject, go, "EmptyAcceptGift", 0);
        foreach (GameObject prize in gift.Prizes)
        {
            // Every prize starts hidden under the active gift object.
            prize.SetActive(false);
        }
    }

    static GameObject Prize(string name, GameObject gift, string message, string function, int amount)
    {
        var prize = Obj(name, gift, 0, 0);
        // LifePrize passes an empty message, so show lists its text only once it is set.
        Text(name + "Text", prize, 0, 0.8f, message);
        // Only the accept button carries an amount: CoinPrize passes 10 to AddCoin, and every
        // other prize passes 0.
        AcceptButton(Box("AcceptGift", prize, -0.6f, -0.3f, 0), gift, function, amount);
        AcceptButton(Box("DeclineGift", prize, 0.6f, -0.3f, 0), gift, "DeclineGift", 0);
        return prize;
    }

    static void AcceptButton(GameObject go, GameObject gift, string function, int amount)
    {
        var button = go.AddComponent<GiftAcceptButton>();
        button.giftObject = gift;
        button.function = function;
        button.amountArgument = amount;
    }

    // What the game's resource folder holds: the walls and, by level number, the obstacles.
    static void Levels(GameObject prefabs)
    {
        var outer = Obj("OuterWall0", prefabs, 0, 0);
        // The four borders sit at y ±2.4 and x ±1.6, the edges of the camera view.
        Collider("BorderTop", outer, 0, 2.4f).tag = "Border";
        Collider("BorderBottom", outer, 0, -2.4f).tag = "Border";
        Collider("BorderLeft", outer, -1.6f, 0).tag = "Border";
        Collider("BorderRight", outer, 1.6f, 0).tag = "Border";
        // Each group is registered with Resources under its own name.
        Resources.Register("OuterWall0", outer);

        var inner = Obj("InnerWall0", prefabs, 0, 0);
        Wall("Wall", inner, 0, 1f, false);
        Wall("WallStartOff", inner, 0, -1f, true);
        // The rotating wall is handed a speed of 45.
        Wall("RotatingWall", inner, -0.8f, 0, false).AddComponent<RotateWall>().speed = 45;
        Resources.Register("InnerWall0", inner);

        var obstacles0 = Obj("Obstacles0", prefabs, 0, 0);
        Mine<ExplodeMine>("ExplodeMine", obstacles0, -0.8f, 1.6f);
        Mine<FreezeMine>("FreezeMine", obstacles0, 0.8f, 1.6f);
        var bumper = Collider("Bumper", obstacles0, -0.8f, -1.6f);
        Sprite("BumperSprite", bumper, 0, 0).AddComponent<Animator>();
        bumper.AddComponent<Bumper>().sprite = bumper.transform.GetChild(0).gameObject;
        Collider("Expander", obstacles0, 0.8f, -1.6f).AddComponent<BitExpander>().isExpander = true;
        Collider("Shrinker", obstacles0, 0.8f, -0.6f).AddComponent<BitExpander>();
        // The explosion is set to act on objects tagged Bits, the bad bit's tag.
        Obj("Explode", obstacles0, -0.8f, -0.6f).AddComponent<explode>().tagAffectedByExplosion = "Bits";
        Resources.Register("Obstacles0", obstacles0);

        var obstacles1 = Obj("Obstacles1", prefabs, 0, 0);
        Collider("Splitter", obstacles1, -0.8f, 1.6f).AddComponent<BitSplitter>();
        Collider("UnbreakableZone", obstacles1, 0.8f, 1.6f).AddComponent<Unbreakable>();
        var toggler = Collider("WallToggler", obstacles1, -0.8f, -1.6f);
        // The toggler is a trigger with a kinematic body, and both toggler components sit on this
        // one object.
        toggler.GetComponent<BoxCollider2D>().isTrigger = true;
        toggler.AddComponent<Rigidbody2D>().isKinematic = true;
        toggler.AddComponent<WallToggler>().sprite = Sprite("WallTogglerSprite", toggler, 0, 0);
        toggler.AddComponent<WallTogglerSecondary>();
        var wind = Collider("WindZone", obstacles1, 0.8f, -1.6f);
        wind.GetComponent<BoxCollider2D>().isTrigger = true;
        // The wind zone is a trigger with an upward force of 5 on y.
        wind.AddComponent<WindEffect>().Force = new Vector2(0, 5);
        var warpA = Collider("WarpA", obstacles1, -1.2f, 0);
        var warpB = Collider("WarpB", obstacles1, 1.2f, 0);
        // Each warp holds the other as otherWarp, at x -1.2 and 1.2.
        warpA.AddComponent<Warp>().otherWarp = warpB;
        warpB.AddComponent<Warp>().otherWarp = warpA;
        Resources.Register("Obstacles1", obstacles1);
    }

    static GameObject Collider(string name, GameObject parent, float x, float y)
    {
        // A sprite object with a default-size BoxCollider2D added.
        var go = Sprite(name, parent, x, y);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static GameObject Wall(string name, GameObject parent, float x, float y, bool startOff)
    {
        var go = Collider(name, parent, x, y);
        go.tag = "Wall";
        var wall = go.AddComponent<WallManager>();
        wall.startOff = startOff;
        wall.wallOnSprite = Sprite("WallOnSprite", go, 0, 0);
        wall.wallOffSprite = Sprite("WallOffSprite", go, 0, 0);
        // Only the on sprite starts active.
        wall.wallOffSprite.SetActive(false);
        return go;
    }

    // A mine under its own parent, which it hides when it goes off, with its walls beside it.
    static void Mine<T>(string name, GameObject parent, float x, float y) where T : Component, new()
    {
        // The group sits at x, y, with the mine at its origin and the walls 0.3 to the right.
        var group = Obj(name + "Group", parent, x, y);
        var mine = Obj(name, group, 0, 0);
        mine.AddComponent<BoxCollider2D>();
        mine.AddComponent<ParticleSystem>();
        var walls = Collider(name + "Wall", group, 0.3f, 0);
        walls.AddComponent<MineWalls>();
        var script = mine.AddComponent<T>();
        var sprite = Sprite(name + "Sprite", mine, 0, 0);
        // T is tested as ExplodeMine and as FreezeMine. Either one gets the same sprite and walls,
        // and any other T gets neither.
        var explodeMine = script as ExplodeMine;
        if (explodeMine != null)
        {
            explodeMine.sprite = sprite;
            explodeMine.mineWalls = walls;
        }
        var freezeMine = script as FreezeMine;
        if (freezeMine != null)
        {
            freezeMine.sprite = sprite;
            freezeMine.mineWalls = walls;
        }
    }
}
