/*
 * Drives the game's screens and the moves between them: main menu, arena run, tutorial, end-of-run
 * panel, level-ups, skins and shop. Entering the arena or tutorial goes through DisableAllGUI,
 * which hides the menu, resets the run counters, starts the run timer, activates the player and
 * saves. MenuButton leaves a run by clearing enemies through RandomSpawn and then rebuilding the
 * menu in OnMenuPrincipal. While no run is timed, FixedUpdate copies the last run's time and kill
 * count into the record texts and raises the best values. Several handlers save through
 * StockageSaveLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

public class GUImanager : MonoBehaviour {

    public GameObject GameManager;
    private StatsPlayer statsPlayer;
    public GameObject UI_Bas_Gauche;
    public GameObject UI_Bas_Droite;
    public GameObject UI_Haut_Droite;
    public GameObject UI_Middle;
    public GameObject UI_Record;
    public GameObject Stats;
    public GameObject SpawnerObject;
    public GameObject PlayerObject;
    private PlayerManager playerManagers;
    public Text Light;
    public Text LightBleu;
    public Text LightJaune;
    public Text LightRouge;
    public GameObject EndRun;
    /// <summary>
    /// Seconds of the current run. It counts only while startTimerRecord is true and is reset to 0
    /// in DisableAllGUI.
    /// </summary>
    private float timerRecord;
    /// <summary>
    /// Best run time; FixedUpdate only ever raises it.
    /// </summary>
    public float timerLockedRecord;
    public Text timerRecordTxt;
    public Text killedRecordTxt;
    public Text killedMaxRecordTxt;
    public Text actualTimerRecord;
    /// <summary>
    /// Kills in the current run. MouvementEnnemis adds one per destroyed enemy, and DisableAllGUI
    /// resets it.
    /// </summary>
    public int killedRecord;
    public int killedRecordLocked;
    /// <summary>
    /// True from the start of a run until FinDeRun. While it is false, FixedUpdate refreshes the
    /// record texts every step.
    /// </summary>
    private bool startTimerRecord;
    public Text RecordMenuText;
    public GameObject SpeedUpBtn;
    public GameObject LifeUpBtn;
    public Text speedText;
    public Text lifeText;
    public Text levelText;
    /// <summary>
    /// Number of upgrades counted here. It sets the cost of the next upgrade and is shown plus one
    /// by currentLevel.
    /// </summary>
    public int actuelLevel;
    public string nameButton;
    public GameObject SkinMenu;
    public GameObject ScrollbarMenuSkins;
    public GameObject BackMenuButton;
    public GameObject Map1;
    public GameObject MapTuto;
    public GameObject ShopArgentReel;
    public GameObject BackGround;
    public Sprite[] BackGroundArray;
    public GameObject BackTutoMenuButton;
    private RandomSpawn rdmSpawn;
    public GameObject RandomSpawner;
    public GameObject Joystick1;
    public GameObject Joystick2;
    public Sprite[] JoyStickSpriteArray;
    private StockageSaveLoad stockSave;
    public GameObject StockageObject;
    public GameObject SoundManager;
    private AudioSource soundM;
    


    /// <summary>
    /// Components are cached before OnMenuPrincipal runs, because that method uses soundM,
    /// playerManagers and statsPlayer.
    /// </summary>
    void Awake ()
    {
        rdmSpawn = RandomSpawner.GetComponent<RandomSpawn>();
        statsPlayer = GameManager.GetComponent<StatsPlayer>();
        playerManagers = PlayerObject.GetComponent<PlayerManager>();
        soundM = SoundManager.GetComponent<AudioSource>();
        stockSave = StockageObject.GetComponent<StockageSaveLoad>();
        OnMenuPrincipal();
        
    }
	void FixedUpdate ()
    {
        Debug.Log("actualLevel is " + actuelLevel);
        // The timer counts only during a run. With startTimerRecord false, the block below writes
        // the end-of-run texts.
        if (startTimerRecord)
        {
            timerRecord += Time.deltaTime;
        }
        else if (!startTimerRecord)
        {
            actualTimerRecord.text = "Your time : " + ((int) timerRecord).ToString() + "s";
            // When the run time equals the best exactly, neither branch runs and the best-time
            // text keeps its old value; the kill texts below behave the same way.
            if (timerRecord>timerLockedRecord)
            {
                timerLockedRecord = timerRecord;
                timerRecordTxt.text = "Your best time : " + ((int)timerLockedRecord).ToString() + "s";
            }
            else if (timerRecord < timerLockedRecord)
            {
                timerRecordTxt.text = "Your best time : " + ((int)timerLockedRecord).ToString() + "s";
            }

            if (killedRecord > killedRecordLocked)
            {
                killedRecordLocked = killedRecord;
                killedRecordTxt.text = "Murders : " + killedRecord.ToString();
                killedMaxRecordTxt.text = "Your Killed Record : " + killedRecordLocked.ToString();
            }
            else if (killedRecord < killedRecordLocked)
            {
                killedRecordTxt.text = "Murders : " + killedRecord.ToString();
                killedMaxRecordTxt.text = "Your Killed Record : " + killedRecordLocked.ToString();
            }


        }

        // Keeps the menu's record line in sync, but only while that text is visible.
        if (RecordMenuText.isActiveAndEnabled)
        {
            RecordMenuText.text = timerRecordTxt.text + "  " + killedMaxRecordTxt.text;
        }



    }
    /// <summary>
    /// Refreshes the record texts from the current values without waiting for FixedUpdate.
    /// </summary>
    public void UIHautGauche()
    {
        timerRecordTxt.text = "Your best time : " + ((int) timerLockedRecord).ToString() + "s";
        killedRecordTxt.text = "Murders : " + killedRecord.ToString();
        RecordMenuText.text = timerRecordTxt.text + "  " + killedMaxRecordTxt.text;
    }

    /// <summary>
    /// Besides hiding panels, this starts the run. It clears timerRecord and killedRecord, starts
    /// the timer, reactivates the player, calls StartNewRun and saves. Both EnterArena and Tutoriel
    /// rely on it.
    /// </summary>
    void DisableAllGUI ()
    {
        UI_Bas_Droite.SetActive(false);
        UI_Bas_Gauche.SetActive(false);
        UI_Middle.SetActive(false);
        UI_Record.SetActive(false);
        Stats.SetActive(false);
        UI_Haut_Droite.SetActive(false);
        ShopArgentReel.SetActive(false);
        BackGround.transform.localScale = Vector3.one;
        timerRecord = 0;
        killedRecord = 0;
        startTimerRecord = true;
        PlayerObject.SetActive(true);
        PlayerObject.GetComponent<PlayerManager>().StartNewRun();
        stockSave.Save();

    }
    /// <summary>
    /// Hides the end panel and starts a fresh arena run. The save here is followed by another one
    /// inside DisableAllGUI.
    /// </summary>
    public void RestartRun()
    {
        EndRun.SetActive(false);
        stockSave.Save();
        EnterArena();
        

    }
    /// <summary>
    /// Puts the game in its menu state. The player goes back to NORMAL, the menu joystick sprite
    /// (index 2) and background (index 0) are set, the menu panels are shown, and the spawner and
    /// player are deactivated.
    /// </summary>
    void OnMenuPrincipal()
    {
        soundM.Play();
        EndRun.SetActive(false);
        Map1.SetActive(false);
        MapTuto.SetActive(false);
        playerManagers.etatActuel = PlayerManager.ETATJOUEUR.NORMAL;
        Joystick1.GetComponent<Image>().sprite = JoyStickSpriteArray[2];
        Joystick2.GetComponent<Image>().sprite = JoyStickSpriteArray[2];
        BackTutoMenuButton.SetActive(false);
        playerManagers.transform.position = new Vector3(0f, 0f, 1f);
        BackGround.GetComponent<SpriteRenderer>().sprite = BackGroundArray[0];
        UI_Bas_Droite.SetActive(true);
        UI_Bas_Gauche.SetActive(true);
        UI_Middle.SetActive(true);
        UI_Record.SetActive(true);
        SpawnerObject.SetActive(false);
        PlayerObject.SetActive(false);
        UI_Haut_Droite.SetActive(true);
        UIhautDroite();
        
    }
    public void UIhautDroite()
    {
        Light.text = "Light : " + statsPlayer.NombreLight;
        LightBleu.text = "Blue Light : " + statsPlayer.NombreLightBleu;
        LightJaune.text = "Yellow Light : " + statsPlayer.NombreLightJaune;
        LightRouge.text = "Red Light : " + statsPlayer.NombreLightRouge;
    }
    public void FinDeRun()
    {
        startTimerRecord = false;
        EndRun.SetActive(true);
    }

    /// <summary>
    /// Saves first, then RetourMenu stops spawning and destroys the remaining enemies before the
    /// menu is rebuilt.
    /// </summary>
    public void MenuButton()
    {
        soundM.Play();
        stockSave.Save();
        rdmSpawn.RetourMenu();
        OnMenuPrincipal();
    }
    public void OnShopMenu()
    {
        soundM.Play();
        ShopArgentReel.SetActive(true);
    }
    public void OnShopMenuFB()
    {
        soundM.Play();
        Application.OpenURL("https://social.example/studio-page/");
    }
    public void OnShopMenuExolar()
    {
        soundM.Play();
        Application.OpenURL("https://store.example/apps/details?id=com.studio.othergame");
    }
    public void OnShopMenuBACK()
    {
        soundM.Play();
        ShopArgentReel.SetActive(false);
    }

    /// <summary>
    /// DisableAllGUI runs first because it activates the player. The arena then uses background
    /// index 2 and joystick sprites 0 and 1, and StartInvoking begins spawning once per second.
    /// </summary>
    public void EnterArena()
    {
        soundM.Play();
        DisableAllGUI();
        Map1.SetActive(true);
        BackGround.GetComponent<SpriteRenderer>().sprite = BackGroundArray[2];
        Joystick1.GetComponent<Image>().sprite = JoyStickSpriteArray[0];
        Joystick2.GetComponent<Image>().sprite = JoyStickSpriteArray[1];
        SpawnerObject.SetActive(true);
        SpawnerObject.GetComponent<RandomSpawn>().StartInvoking();
    }
    /// <summary>
    /// Sets the player to UNKILLABLE. While the player is UNKILLABLE, enemies don't chase and
    /// RandomSpawn's cap timer doesn't run, so the two fixed enemies from TutorielCreator stay
    /// where they spawn.
    /// </summary>
    public void Tutoriel()
    {
        soundM.Play();
        playerManagers.etatActuel = PlayerManager.ETATJOUEUR.UNKILLABLE;
        MapTuto.SetActive(true);
        Joystick1.GetComponent<Image>().sprite = JoyStickSpriteArray[0];
        Joystick2.GetComponent<Image>().sprite = JoyStickSpriteArray[1];
        BackGround.GetComponent<SpriteRenderer>().sprite = BackGroundArray[1];
        DisableAllGUI();
        rdmSpawn.TutorielCreator();
        BackTutoMenuButton.SetActive(true);
    }
    public void WatchLevel()
    {
        soundM.Play();
        Stats.SetActive(true);
        UI_Bas_Gauche.SetActive(false);
        VerifieLevel();
        
    }

    /// <summary>
    /// The cost is 100 + 50 × actuelLevel XP, so 200 XP at actuelLevel 2. It is subtracted as is,
    /// and each speed upgrade adds 0.3.
    /// </summary>
    public void SpeedUp()
    {
        soundM.Play();
        statsPlayer.Xp -= (100 + 50 * actuelLevel);
        statsPlayer.SpeedPlayer += 0.3f;
        statsPlayer.Level += 1;
        actuelLevel += 1;
        currentLevel();
        VerifieLevel();
        stockSave.Save();
    }
    /// <summary>
    /// Uses the same cost formula as SpeedUp but adds one life instead.
    /// </summary>
    public void LifeUp()
    {
        soundM.Play();
        statsPlayer.Xp -= (100 + 50 * actuelLevel);
        statsPlayer.LifePlayer += 1;
        statsPlayer.Level += 1;
        actuelLevel += 1;
        currentLevel();
        VerifieLevel();
        stockSave.Save();
        
    }
    /// <summary>
    /// Shows actuelLevel plus one, so 0 upgrades reads "Level 1".
    /// </summary>
    public void currentLevel()
    {
        levelText.text = "Level " + (1 + actuelLevel).ToString() ;

    }
    public void VerifieLevel()
    {
        currentLevel();
        speedText.text = "Speed : " + statsPlayer.SpeedPlayer.ToString();
        lifeText.text = "Life : " + statsPlayer.LifePlayer.ToString();

        // The upgrade buttons appear once statsPlayer.Level is at least 1; below that, both are
        // hidden.
        if(statsPlayer.Level >= 1)
        {
            LifeUpBtn.SetActive(true);
            SpeedUpBtn.SetActive(true);
        }
        else
        {
            LifeUpBtn.SetActive(false);
            SpeedUpBtn.SetActive(false);
        }

    }
    /// <summary>
    /// Passes the clicked button's GameObject name to the SkinsMenu on this same object, which uses
    /// it to choose the skins to show. nameButton keeps the name until BackSkinsMenu clears it.
    /// </summary>
    public void SkinsMenuButton()
    {
        soundM.Play();
        nameButton = EventSystem.current.currentSelectedGameObject.name;
        GetComponent<SkinsMenu>().AffichageSkins(nameButton);
        SkinMenu.SetActive(true);
        ScrollbarMenuSkins.SetActive(true);
        BackMenuButton.SetActive(true);
    }

    public void BackSkinsMenu()
    {
        soundM.Play();
        SkinMenu.SetActive(false);
        ScrollbarMenuSkins.SetActive(false);
        nameButton = null;
        BackMenuButton.SetActive(false);
    }
	
}
