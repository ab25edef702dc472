/*
 * Plays the built scene as a player would, one test per feature. Each test seeds the save with
 * WriteSave, builds the scene with Start, and presses buttons by name. It advances whole frames
 * with LightDarkScene.Wait and then checks texts, visibility, counters and ReadSave. Spawn, Touch
 * and PickColour come from SceneTest and set up fights, while raw input goes through the stubs'
 * Input and CrossPlatformInputManager. Timings are counted in frames, so changing one Wait shifts
 * every timing assert after it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// One test a job, driven as a player drives it.
public class JobTests : SceneTest
{
    [Fact]
    public void Start_ShowsTheMainMenuWithTheLightsAndRecordsOfTheSaveFile()
    {
        WriteSave(data => { data.S_Light = 40; data.S_LightBleu = 5; data.S_KillRecord = 7; data.S_TimerRecord = 33.5f; });
        Start();

        Assert.True(OnScreen("PlayButton"));
        Assert.False(OnScreen("Player"));
        Assert.Equal("Light : 40", TextOf("Light"));
        Assert.Equal("Blue Light : 5", TextOf("LightBleu"));
        // A best time of 33.5 is expected as 33s, so whole seconds are cut, not rounded.
        Assert.Equal("Your best time : 33s  Your Killed Record : 7", TextOf("RecordMenuText"));
    }

    [Fact]
    public void Run_EnemiesAppearAboutOneASecondUpToTheCapAndChaseThePlayer()
    {
        // A life of 1000 keeps contact with chasing enemies from ending the run during the long
        // waits below.
        WriteSave(data => data.S_lifePlayer = 1000);
        Start();
        Click("PlayButton");
        // Exactly one enemy is expected after 51 frames.
        LightDarkScene.Wait(51);
        Assert.Single(Enemies());

        GameObject enemy = Enemies()[0];
        // The player is at the origin, so a smaller x after 10 frames means the enemy moved toward
        // the player.
        enemy.transform.position = new Vector3(5f, 0f, 1f);
        LightDarkScene.Wait(10);
        Assert.True(enemy.transform.position.x < 5f);

        // 30 s: the cap of 20 has grown by one every 8 s, and each raise brought one more.
        LightDarkScene.Wait(1440);
        // 23 = 20 + 3 raises, at 8, 16 and 24 s; the frames waited total 1501.
        Assert.Equal(23, Enemies().Length);
    }

    [Fact]
    public void Fight_OwnColourHurtsTheEnemyAnotherColourHurtsThePlayer()
    {
        // A life of 3 lets one wrong-colour hit leave 2 without ending the run.
        WriteSave(data => data.S_lifePlayer = 3);
        Start();
        Click("PlayButton");

        GameObject petit = Spawn("Petit");
        string colour = ColourOf(petit);
        PickColour(colour);
        // Same colour as the enemy: a Petit kill is expected to give 10 Light, 5 Light of that
        // colour, 10 Xp and a kill count of 1.
        Touch(petit);
        LightDarkScene.Wait(1);
        Assert.DoesNotContain(petit, Enemies());
        Assert.Equal(10, Stats.NombreLight);
        // The nested condition picks the counter that matches the colour chosen.
        Assert.Equal(5, colour == "bleu" ? Stats.NombreLightBleu : colour == "rouge" ? Stats.NombreLightRouge : Stats.NombreLightJaune);
        Assert.Equal(10, Stats.Xp);
        Assert.Equal(1, Find("GUIManager").GetComponent<GUImanager>().killedRecord);

        GameObject grand = Spawn("Grand");
        // The choice is jaune when the enemy is bleu, else bleu, so the player's colour always
        // differs from the enemy's.
        PickColour(ColourOf(grand) == "bleu" ? "jaune" : "bleu");
        Touch(grand);
        Assert.Equal(2, Player.lifeP);
        Assert.Equal(PlayerManager.ETATJOUEUR.TOUCHED, Player.etatActuel);
        // A hit costs one life, sets TOUCHED and shrinks the collider radius to 0.
        Assert.Equal(0f, Find("Player").GetComponent<CircleCollider2D>().radius);
        // TOUCHED still holds after 119 frames and has ended by 121, with the colour back to blanc
        // and the radius back to the 0.5 set in Build.
        LightDarkScene.Wait(119);
        Assert.Equal(PlayerManager.ETATJOUEUR.TOUCHED, Player.etatActuel);
        LightDarkScene.Wait(2);
        Assert.Equal(PlayerManager.ETATJOUEUR.NORMAL, Player.etatActuel);
        Assert.Equal("blanc", Player.ColorPlayer);
        Assert.Equal(0.5f, Find("Player").GetComponent<CircleCollider2D>().radius);
    }

    [Fact]
    public void Death_ShowsTheEndOfRunKeepsTheBestRecordsAndRestartsOrReturnsToTheMenu()
    {
        // A kill record of 3 beats this run's 0 murders and is kept; a best time of 0.5 s is below
        // this run's time and is replaced.
        WriteSave(data => { data.S_KillRecord = 3; data.S_TimerRecord = 0.5f; });
        Start();
        Click("PlayButton");
        LightDarkScene.Wait(40);
        Touch(Spawn("Moyen"));
        LightDarkScene.Wait(1);

        Assert.True(OnScreen("EndRun"));
        // The run lasts 41 frames, expected as 0s here and as 0.8 to 0.9 s in the saved best time.
        Assert.Equal("Your time : 0s", TextOf("actualTimerRecord"));
        Assert.Equal("Murders : 0", TextOf("killedRecordTxt"));
        Assert.Equal("Your Killed Record : 3", TextOf("killedMaxRecordTxt"));

        Click("RestartButton");
        Assert.False(OnScreen("EndRun"));
        Assert.Equal(1, Player.lifeP);
        Assert.Equal(3, ReadSave().S_KillRecord);
        Assert.InRange(ReadSave().S_TimerRecord, 0.8f, 0.9f);
        LightDarkScene.Wait(51);
        Assert.NotEmpty(Enemies());

        Spawn("Petit");
        Spawn("Petit");
        // MenuButton sits under EndRun, so this Click works only if the touch ended the second
        // run; the Click's message is not checked.
        Touch(Spawn("Petit"));
        Click("MenuButton");
        LightDarkScene.Wait(1);
        // The second run lasted 51 frames, which raises the best time, shown cut to 1s.
        Assert.Empty(Enemies());
        Assert.True(OnScreen("PlayButton"));
        Assert.False(OnScreen("Player"));
        Assert.Equal("Your best time : 1s  Your Killed Record : 3", TextOf("RecordMenuText"));
    }

    [Fact]
    public void Tutorial_TwoEnemiesStandStillAndThePlayerCannotDie()
    {
        Start();
        Click("TutorialButton");
        LightDarkScene.Wait(50);

        GameObject[] enemies = Enemies();
        Assert.Equal(2, enemies.Length);
        // The two tutorial enemies stand at x = -14.7 and 14.7, and touching one shows no end
        // screen and leaves life above 0.
        Assert.Equal(-14.7f, enemies[0].transform.position.x);
        Assert.Equal(14.7f, enemies[1].transform.position.x);
        Touch(enemies[1]);
        LightDarkScene.Wait(5);
        Assert.False(OnScreen("EndRun"));
        Assert.True(Player.lifeP > 0);
        Click("BackTutoMenuButton");
        LightDarkScene.Wait(1);
        Assert.Empty(Enemies());
    }

    [Fact]
    public void Level_UpgradesShowWithEnoughXpAndSpendItWhenBought()
    {
        // 250 Xp buys both upgrades and is spent in full, as the saved Xp of 0 shows.
        WriteSave(data => data.S_XpPlayer = 250);
        Start();
        Assert.False(OnScreen("SpeedUpBtn"));
        Click("LevelButton");
        Assert.Equal("Level 1", TextOf("levelText"));
        Assert.True(OnScreen("SpeedUpBtn"));

        Click("SpeedUpBtn");
        Assert.Equal("Level 2", TextOf("levelText"));
        Assert.Equal("Speed : 1.8", TextOf("speedText"));
        Assert.True(OnScreen("LifeUpBtn"));
        Click("LifeUpBtn");
        Assert.Equal("Level 3", TextOf("levelText"));
        Assert.Equal("Life : 2", TextOf("lifeText"));
        // With the Xp gone, LifeUpBtn is hidden again.
        Assert.False(OnScreen("LifeUpBtn"));

        // The label shows the saved level plus one: "Level 3" on screen while S_ActualLevel saves
        // 2.
        LightDarkData saved = ReadSave();
        Assert.Equal(0, saved.S_XpPlayer);
        Assert.Equal(2, saved.S_lifePlayer);
        Assert.Equal(2, saved.S_ActualLevel);
    }

    [Fact]
    public void Skins_ShowPricesBuyWithColourLightOpenTheShopWhenShortAndEquip()
    {
        // With 250 red, Skin1 costs 200 and leaves 50. Skin2 costs 300, more than 50, so pressing
        // it opens the shop and spends nothing.
        WriteSave(data => data.S_LightRouge = 250);
        Start();
        Click("SkinsRougeButton");
        Assert.Equal("SkinRouge0", Find("SkinImage0").GetComponent<Image>().sprite.name);
        Assert.Equal("200 Red Lights", TextOf("Skin1Price"));
        Assert.Equal("Buy", Find("Skin1").GetComponent<Image>().sprite.name);

        Click("Skin1");
        Assert.Equal("Red Light : 50", TextOf("LightRouge"));
        Assert.Equal("Equip", Find("Skin1").GetComponent<Image>().sprite.name);
        Assert.True(ReadSave().S_SkinsUnlockedRouge[1]);

        Click("Skin2");
        Assert.True(OnScreen("ShopArgentReel"));
        Assert.Equal("Red Light : 50", TextOf("LightRouge"));
        Click("ShopBackButton");

        // Pressing an owned slot equips it, and its in-game sprite shows once the player turns
        // rouge in a run.
        Click("Skin1");
        Click("BackMenuButton");
        Click("PlayButton");
        PickColour("rouge");
        Assert.Equal("Player_rouge_skin1", Find("Player").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Shop_OpensClosesLinksAndPacksOnlyWhenPaid()
    {
        Start();
        Click("ShopButton");
        Assert.True(OnScreen("ShopArgentReel"));
        // Console.Out is swapped to catch what the link buttons and the unpaid pack print, and
        // finally puts it back even if a click throws.
        TextWriter screen = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Click("FacebookButton");
            Click("OtherGameButton");
            // Pack1 is unpaid, so IAPButton.Purchase prints and returns and Light stays 0.
            Click("Pack1");
        }
        finally
        {
            Console.SetOut(screen);
        }
        Assert.Contains("Open https://social.example/studio-page/", printed.ToString());
        Assert.Contains("Open https://store.example/apps/details?id=com.studio.othergame", printed.ToString());
        Assert.Equal("Light : 0", TextOf("Light"));

        // Paid is static and shared by every IAPButton; from here on a pack reaches
        // IAPsimple.Fulfill, and Pack2 adds 5000 Light and 800 Yellow Light.
        IAPButton.Paid = true;
        Click("Pack2");
        Assert.Equal("Light : 5000", TextOf("Light"));
        Assert.Equal("Yellow Light : 800", TextOf("LightJaune"));
        Assert.Equal(5000, ReadSave().S_Light);
        // The thanks image is still up after 59 frames and gone after 61.
        LightDarkScene.Wait(59);
        Assert.True(OnScreen("ThanksPurchase"));
        LightDarkScene.Wait(2);
        Assert.False(OnScreen("ThanksPurchase"));

        // An id outside the three packs changes neither Light nor the thanks image.
        Find("Stockage").GetComponent<IAPsimple>().Fulfill(new Product("ld_pack_9"));
        Assert.Equal(5000, Stats.NombreLight);
        Assert.False(OnScreen("ThanksPurchase"));

        Click("ShopBackButton");
        Assert.False(OnScreen("ShopArgentReel"));
    }

    [Fact]
    public void SaveFile_ValuesSurviveANewSceneAndABrokenFileIsIgnored()
    {
        Start();
        // The value set before Play comes back after a fresh Start, so it reached the save file by
        // then.
        Stats.NombreLightJaune = 77;
        Click("PlayButton");
        Start();
        Assert.Equal("Yellow Light : 77", TextOf("LightJaune"));

        // An unreadable save gives zero values instead of making Start fail.
        File.WriteAllText(SavePath, "{ broken");
        Start();
        Assert.Equal("Yellow Light : 0", TextOf("LightJaune"));
    }

    [Fact]
    public void TouchController_LeftMovesRightPicksTheColourNothingWhileHidden()
    {
        Start();
        // A held touch at (1700, 900) leaves the colour at blanc while the menu shows; after Play
        // the same touch gives bleu.
        Input.mouseButtonHeld = true;
        Input.mousePosition = new Vector3(1700f, 900f, 0f);
        LightDarkScene.Wait(1);
        Assert.Equal("blanc", Player.ColorPlayer);

        Click("PlayButton");
        LightDarkScene.Wait(1);
        Assert.Equal("bleu", Player.ColorPlayer);
        // The next two spots pick rouge and then jaune, and none of these colour touches moves the
        // player off x = 0.
        Input.mousePosition = new Vector3(1500f, 100f, 0f);
        LightDarkScene.Wait(1);
        Assert.Equal("rouge", Player.ColorPlayer);
        Input.mousePosition = new Vector3(1800f, 100f, 0f);
        LightDarkScene.Wait(1);
        Assert.Equal("jaune", Player.ColorPlayer);
        Assert.Equal("Player_jaune", Find("Player").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0f, Find("Player").transform.position.x);

        // Left of the move joystick, which stands at (-6, -3) in the world: the player goes left.
        Input.mousePosition = new Vector3(100f, 216f, 0f);
        LightDarkScene.Wait(10);
        Assert.True(Find("Player").transform.position.x < -0.5f);
        Assert.InRange(Find("Player").transform.position.y, -0.01f, 0.01f);
    }

    [Fact]
    public void JoystickController_LeftStickPushesRightStickPicksTheColour()
    {
        Start();
        Click("PlayButton");
        // Only Horizontal is set, and GetAxis returns 0 for an unset Vertical, so y must stay
        // exactly 0.
        CrossPlatformInputManager.SetAxis("Horizontal", -1f);
        LightDarkScene.Wait(25);
        Assert.True(Find("Player").transform.position.x < -0.1f);
        Assert.Equal(0f, Find("Player").transform.position.y);

        PickColour("bleu");
        Assert.Equal("bleu", Player.ColorPlayer);
        PickColour("rouge");
        Assert.Equal("rouge", Player.ColorPlayer);
        PickColour("jaune");
        Assert.Equal("jaune", Player.ColorPlayer);
    }

    [Fact]
    public void Camera_KeepsItsOffsetToThePlayer()
    {
        Start();
        Click("PlayButton");
        // Camera and player start with equal x and y, so after 50 frames of both axes at 1 the
        // camera must still match the player's x and y.
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
        LightDarkScene.Wait(50);

        Vector3 player = Find("Player").transform.position, camera = Find("Main Camera").transform.position;
        Assert.True(player.x > 0.1f);
        Assert.Equal(player.x, camera.x);
        Assert.Equal(player.y, camera.y);
    }
}
