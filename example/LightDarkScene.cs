/*
 * Builds the whole game as live engine objects. It adds the components, wires their object and
 * sprite fields, attaches the button listeners and then calls Engine.Load. Build must run before
 * Click, Wait and Show, which then drive and read that world as a player would. Click looks
 * buttons up by name through Engine.Find, and Show walks Engine.Objects. The helpers Make, Label,
 * Press, Sprites and Enemy each create one named, tagged, optionally parented object and hand back
 * the part the caller wires next. Many fields take a whole GameObject rather than a component, so
 * the scripts fetch what they need from that object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;

// What the .unity scene would hold, built in code: the objects in the scene's order, every public field wired,
// and each button's OnClick. The start and the tests both build the game through this class.
public static class LightDarkScene
{
    public static void Build()
    {
        // Reset comes first because every GameObject adds itself to Engine.objects in its
        // constructor, so the objects below join the engine in the order of these Make calls.
        Engine.Reset();

        // Camera.main searches for the MainCamera tag, and only among active objects. With the
        // camera at z = -10, ScreenToWorldPoint maps a screen point with z = 10 to world z = 0.
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        MainCamera mainCamera = camera.AddComponent<MainCamera>();

        GameObject soundManager = Make("SoundManager", null);
        soundManager.AddComponent<AudioSource>();

        GameObject player = Make("Player", null, "Player");
        player.AddComponent<SpriteRenderer>();
        // Radius 0.5 is the player's normal size; the fight test expects it to drop to 0 while the
        // player is touched and to come back to exactly this value.
        player.AddComponent<CircleCollider2D>().radius = 0.5f;
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        // With mass 0.25, the stub's AddForce raises velocity by force × 4 × deltaTime per call,
        // four times what the default mass of 1 would give.
        body.mass = 0.25f;
        body.drag = 1f;
        PlayerManager playerManager = player.AddComponent<PlayerManager>();
        playerManager.BLANC = new Sprite("Player_blanc");
        playerManager.BLEU = new Sprite("Player_bleu");
        playerManager.ROUGE = new Sprite("Player_rouge");
        playerManager.JAUNE = new Sprite("Player_jaune");
        // The camera follows this transform. Both start with x = y = 0, so the camera test expects
        // equal x and y after the player moves.
        mainCamera.PlayerTrans = player.transform;

        GameObject randomSpawner = Make("RandomSpawner", null);
        RandomSpawn randomSpawn = randomSpawner.AddComponent<RandomSpawn>();
        // Each size is a prefab with its own tag and collider radius: 0.3, 0.5 and 0.8.
        randomSpawn.EnnemiPetit = Enemy("EnnemiPetit", "Petit", 0.3f);
        randomSpawn.EnnemiMoyen = Enemy("EnnemiMoyen", "Moyen", 0.5f);
        randomSpawn.EnnemiGrand = Enemy("EnnemiGrand", "Grand", 0.8f);

        GameObject gameManager = Make("GameManager", null, "GameManager");
        StatsPlayer statsPlayer = gameManager.AddComponent<StatsPlayer>();

        GameObject guiManager = Make("GUIManager", null, "GUIManager");
        GUImanager gui = guiManager.AddComponent<GUImanager>();
        SkinsMenu skins = guiManager.AddComponent<SkinsMenu>();

        GameObject stockage = Make("Stockage", null);
        StockageSaveLoad stockageSaveLoad = stockage.AddComponent<StockageSaveLoad>();
        IAPsimple iap = stockage.AddComponent<IAPsimple>();

        GameObject controllerObject = Make("Controller", null);
        Controller controller = controllerObject.AddComponent<Controller>();
        Controller2 controller2 = controllerObject.AddComponent<Controller2>();

        // Most of these fields take a GameObject, not a component. statPlayerObject and
        // stockageSaveLoad.PlayerManager both get the GameManager object, which carries
        // StatsPlayer. SkinsMenuObject gets GUIManager because SkinsMenu sits there beside
        // GUImanager.
        playerManager.GManager = guiManager;
        playerManager.RdmSpawnObject = randomSpawner;
        playerManager.statPlayerObject = gameManager;
        statsPlayer.GUIMANAGER = guiManager;
        stockageSaveLoad.PlayerManager = gameManager;
        stockageSaveLoad.PlayerObject = player;
        stockageSaveLoad.SkinsMenuObject = guiManager;
        stockageSaveLoad.GUImanagers = guiManager;
        iap.stPlayer_Object = gameManager;
        iap.GUImanagers = guiManager;
        controller.PlayerObject = player;
        controller.PlayerTransform = player.transform;
        controller2.Player = player;

        // SpawnerObject and RandomSpawner receive the same spawner object.
        gui.GameManager = gameManager;
        gui.SpawnerObject = randomSpawner;
        gui.RandomSpawner = randomSpawner;
        gui.PlayerObject = player;
        gui.StockageObject = stockage;
        gui.SoundManager = soundManager;

        gui.UI_Middle = Make("UI_Middle", null);
        // Click finds buttons by these object names, so renaming one changes which name a press
        // must use.
        Press("PlayButton", gui.UI_Middle, gui.EnterArena);
        Press("TutorialButton", gui.UI_Middle, gui.Tutoriel);

        gui.UI_Bas_Gauche = Make("UI_Bas_Gauche", null);
        Press("LevelButton", gui.UI_Bas_Gauche, gui.WatchLevel);

        gui.Stats = Make("Stats", null);
        // Stats starts hidden, and its labels and buttons inherit that through activeInHierarchy.
        // Click therefore refuses SpeedUpBtn and LifeUpBtn until Stats is shown again.
        gui.Stats.SetActive(false);
        gui.levelText = Label("levelText", gui.Stats, "");
        gui.speedText = Label("speedText", gui.Stats, "");
        gui.lifeText = Label("lifeText", gui.Stats, "");
        gui.SpeedUpBtn = Press("SpeedUpBtn", gui.Stats, gui.SpeedUp).gameObject;
        gui.LifeUpBtn = Press("LifeUpBtn", gui.Stats, gui.LifeUp).gameObject;

        gui.UI_Bas_Droite = Make("UI_Bas_Droite", null);
        // All four colour buttons (SkinsBlancButton to SkinsJauneButton) share one listener. The
        // only thing that differs per press is the object Click stores in
        // EventSystem.current.currentSelectedGameObject before invoking.
        foreach (string colour in new[] { "Blanc", "Bleu", "Rouge", "Jaune" })
            Press("Skins" + colour + "Button", gui.UI_Bas_Droite, gui.SkinsMenuButton);
        Press("ShopButton", gui.UI_Bas_Droite, gui.OnShopMenu);

        gui.SkinMenu = Make("SkinMenu", null);
        gui.SkinMenu.SetActive(false);
        // The three arrays are parallel, one entry per skin slot, and the sprite arrays below are
        // filled with the same count of 10.
        skins.objetsAfficheur = new GameObject[10];
        skins.ListButtons = new Button[10];
        skins.ListButtonNames = new string[10];
        for (int i = 0; i < 10; i++)
        {
            skins.objetsAfficheur[i] = Make("SkinImage" + i, gui.SkinMenu);
            skins.objetsAfficheur[i].AddComponent<Image>();
            skins.ListButtonNames[i] = "Skin" + i;
            // The slot buttons get no listener here (null onClick), and ListButtonNames holds the
            // very names the buttons were made with.
            skins.ListButtons[i] = Press(skins.ListButtonNames[i], gui.SkinMenu, null);
            ButtonSerial serial = skins.ListButtons[i].gameObject.AddComponent<ButtonSerial>();
            // Prices rise by 100 per slot: Skin0 costs 100, Skin1 200 and Skin9 1000. The skins
            // test reads "200 Red Lights" under Skin1.
            serial.CoutEnLIGHT = 100 * (i + 1);
            serial.myText = Label("Skin" + i + "Price", gui.SkinMenu, "");
        }
        // Sprites names each entry prefix + index, so the menu images run SkinBlanc0 to SkinBlanc9
        // and the in-game ones Player_blanc_skin0 to Player_blanc_skin9.
        skins.SkinsBlanc = Sprites("SkinBlanc", 10);
        skins.SkinsBleu = Sprites("SkinBleu", 10);
        skins.SkinsRouge = Sprites("SkinRouge", 10);
        skins.SkinsJaune = Sprites("SkinJaune", 10);
        skins.InGameSkinsBlanc = Sprites("Player_blanc_skin", 10);
        skins.InGameSkinsBleu = Sprites("Player_bleu_skin", 10);
        skins.InGameSkinsRouge = Sprites("Player_rouge_skin", 10);
        skins.InGameSkinsJaune = Sprites("Player_jaune_skin", 10);
        skins.spr_Buy = new Sprite("Buy");
        skins.spr_Equip = new Sprite("Equip");
        skins.PlayerManagerq = gameManager;
        skins.PlayerObject = player;
        skins.StockageObject = stockage;
        skins.SoundManager = soundManager;
        // ScrollbarMenuSkins and BackMenuButton have no parent, so they keep their own active
        // flags and are not shown or hidden along with SkinMenu.
        gui.ScrollbarMenuSkins = Make("ScrollbarMenuSkins", null);
        gui.ScrollbarMenuSkins.SetActive(false);
        gui.BackMenuButton = Press("BackMenuButton", null, gui.BackSkinsMenu).gameObject;
        gui.BackMenuButton.SetActive(false);

        gui.UI_Haut_Droite = Make("UI_Haut_Droite", null);
        gui.Light = Label("Light", gui.UI_Haut_Droite, "");
        gui.LightBleu = Label("LightBleu", gui.UI_Haut_Droite, "");
        gui.LightJaune = Label("LightJaune", gui.UI_Haut_Droite, "");
        gui.LightRouge = Label("LightRouge", gui.UI_Haut_Droite, "");
        gui.UI_Record = Make("UI_Record", null);
        gui.RecordMenuText = Label("RecordMenuText", gui.UI_Record, "");

        // EndRun is left active here, unlike the menus above, and its labels start with the zero
        // texts of the end-of-run screen.
        gui.EndRun = Make("EndRun", null);
        gui.actualTimerRecord = Label("actualTimerRecord", gui.EndRun, "Your time : 0s");
        gui.timerRecordTxt = Label("timerRecordTxt", gui.EndRun, "Your best time : 0s");
        gui.killedRecordTxt = Label("killedRecordTxt", gui.EndRun, "Murders : 0");
        gui.killedMaxRecordTxt = Label("killedMaxRecordTxt", gui.EndRun, "Your Killed Record : 0");
        Press("RestartButton", gui.EndRun, gui.RestartRun);
        Press("MenuButton", gui.EndRun, gui.MenuButton);

        gui.ShopArgentReel = Make("ShopArgentReel", null);
        gui.ShopArgentReel.SetActive(false);
        // The skin menu holds the same shop object, which the skins test sees open when a slot
        // costs more light than the player has.
        skins.ShopPopup = gui.ShopArgentReel;
        for (int pack = 1; pack <= 3; pack++)
        {
            Button button = Press("Pack" + pack, gui.ShopArgentReel, null);
            IAPButton iapButton = button.gameObject.AddComponent<IAPButton>();
            iapButton.productId = "ld_pack_" + pack;
            iapButton.onPurchaseComplete = iap.Fulfill;
            button.onClick.AddListener(iapButton.Purchase);
        }
        Press("FacebookButton", gui.ShopArgentReel, gui.OnShopMenuFB);
        Press("OtherGameButton", gui.ShopArgentReel, gui.OnShopMenuExolar);
        Press("ShopBackButton", gui.ShopArgentReel, gui.OnShopMenuBACK);

        // BackTutoMenuButton has no parent and is not hidden here; it calls the same MenuButton
        // handler as the end-of-run menu button.
        gui.BackTutoMenuButton = Press("BackTutoMenuButton", null, gui.MenuButton).gameObject;
        gui.Map1 = Make("Map1", null);
        gui.Map1.AddComponent<SpriteRenderer>().sprite = new Sprite("Map1");
        gui.MapTuto = Make("MapTuto", null);
        gui.MapTuto.AddComponent<SpriteRenderer>().sprite = new Sprite("MapTuto");
        gui.BackGround = Make("BackGround", null);
        gui.BackGround.AddComponent<SpriteRenderer>();
        // Indexed 0 menu, 1 tutorial, 2 arena.
        gui.BackGroundArray = new[] { new Sprite("BackGroundMenu"), new Sprite("BackGroundTuto"), new Sprite("BackGroundArena") };
        // The joysticks stay on the screen: they move with the camera.
        gui.Joystick1 = Make("Joystick1", camera);
        // Make ran SetParent while the object sat at the origin. Setting the world position now
        // stores localPosition (-6, -3, 10), the offset from the camera at (0, 0, -10), so the
        // stick keeps its place as the camera moves.
        gui.Joystick1.transform.position = new Vector3(-6f, -3f, 0f);
        gui.Joystick1.AddComponent<Image>();
        gui.Joystick2 = Make("Joystick2", camera);
        gui.Joystick2.transform.position = new Vector3(6f, -3f, 0f);
        gui.Joystick2.AddComponent<Image>();
        gui.JoyStickSpriteArray = new[] { new Sprite("JoystickMove"), new Sprite("JoystickColor"), new Sprite("JoystickHidden") };
        // The touch test treats Joystick1 at (-6, -3) as the move stick.
        controller.linkPlayer = gui.Joystick1.transform;
        controller.linkColorPlayer = gui.Joystick2.transform;
        iap.img_TyPurchase = Make("ThanksPurchase", null);
        iap.img_TyPurchase.AddComponent<Image>().sprite = new Sprite("ThanksPurchase");
        iap.img_TyPurchase.SetActive(false);

        // Load runs only after all wiring. In the stub, SetActive wakes an object only once
        // Engine.loaded is true, so the SetActive(false) calls above wake nothing early.
        Engine.Load();
    }

    /// <summary>
    /// The default tag matches GameObject's own default. SetParent keeps the world position: a new
    /// object at the origin placed under the camera at (0, 0, -10) gets localPosition (0, 0, 10)
    /// and still sits at (0, 0, 0).
    /// </summary>
    static GameObject Make(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        if (parent != null)
            obj.transform.SetParent(parent.transform);
        return obj;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every button also gets an Image, which Show reads for the button's sprite. With a null
    /// onClick the button has no listener until one is added elsewhere.
    /// </summary>
    static Button Press(string name, GameObject parent, Action onClick)
    {
        GameObject obj = Make(name, parent);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A count of 0 gives an empty array.
    /// </summary>
    static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite(prefix + i);
        return sprites;
    }

    static GameObject Enemy(string name, string tag, float radius)
    {
        // A clone made by the stub's Object.Instantiate copies this tag and a shallow copy of each
        // component, so the sprite arrays and clips set below are shared by every clone.
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<CircleCollider2D>().radius = radius;
        prefab.AddComponent<AudioSource>();
        MouvementEnnemis mouvement = prefab.AddComponent<MouvementEnnemis>();
        // Each array is ordered bleu, rouge, jaune, and every size gets all three arrays.
        mouvement.spritePetit = new[] { new Sprite("Petit_bleu"), new Sprite("Petit_rouge"), new Sprite("Petit_jaune") };
        mouvement.spriteMoyen = new[] { new Sprite("Moyen_bleu"), new Sprite("Moyen_rouge"), new Sprite("Moyen_jaune") };
        mouvement.spriteGrand = new[] { new Sprite("Grand_bleu"), new Sprite("Grand_rouge"), new Sprite("Grand_jaune") };
        mouvement.Sfx_Touche = new AudioClip { name = "Touche" };
        mouvement.Sfx_Mort = new AudioClip { name = "Mort" };
        return prefab;
    }

    // A player's press: the event system selects the button, then its OnClick runs. Null when pressed, else why not.
    public static string Click(string name)
    {
        // A missing name, an object without a Button, or a button hidden by itself or any parent
        // gives a message instead of an exception.
        GameObject obj = Engine.Find(name);
        if (obj == null || obj.GetComponent<Button>() == null)
            return "There is no button " + name;
        if (!obj.activeInHierarchy)
            return name + " is not on screen";
        // The selection is set before Invoke so a listener can see which button was pressed.
        // Listeners run over a copy of the list, so one added during this press does not run until
        // the next.
        EventSystem.current.currentSelectedGameObject = obj;
        obj.GetComponent<Button>().onClick.Invoke();
        return null;
    }

    public static void Wait(int frames)
    {
        // Each step is one Engine.Frame; zero or a negative count runs no frame.
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    // What the screen shows: each active object with its text, sprite or position; the player's life and colour.
    public static string Show()
    {
        // Each active object gives at most one line, from the first case that fits: text, button
        // with its sprite name if any, image sprite, renderer sprite with world position, then
        // camera with position. The Skin1 slot showing its Buy sprite, for example, prints
        // "[Skin1] Buy".
        StringBuilder screen = new StringBuilder();
        foreach (GameObject obj in Engine.Objects)
        {
            if (!obj.activeInHierarchy)
                continue;
            Text text = obj.GetComponent<Text>();
            Image image = obj.GetComponent<Image>();
            SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
            if (text != null)
                screen.AppendLine(obj.name + ": " + text.text);
            else if (obj.GetComponent<Button>() != null)
                screen.AppendLine("[" + obj.name + "]" + (image.sprite == null ? "" : " " + image.sprite.name));
            else if (image != null && image.sprite != null)
                screen.AppendLine(obj.name + ": " + image.sprite.name);
            else if (renderer != null && renderer.sprite != null)
                screen.AppendLine(obj.name + ": " + renderer.sprite.name + " at " + obj.transform.position);
            else if (obj.GetComponent<Camera>() != null)
                screen.AppendLine(obj.name + " at " + obj.transform.position);
            // The player's state line is added under whatever line its object produced, indented
            // by two spaces, even when no line came before it.
            PlayerManager player = obj.GetComponent<PlayerManager>();
            if (player != null)
                screen.AppendLine("  life " + player.lifeP + ", colour " + player.ColorPlayer + ", " + player.etatActuel);
        }
        return screen.ToString();
    }
}
