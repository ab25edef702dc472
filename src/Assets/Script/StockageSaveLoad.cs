/*
 * Saves the player's progress as JSON in a file under Application.persistentDataPath and restores
 * it at startup. Save copies stats from StatsPlayer, the level and records from GUImanager, and
 * the skin purchase flags from SkinsMenu into a LightDarkData object. Load copies them back the
 * other way. Awake loads first, then calls the GUImanager refresh methods, so the screen shows the
 * loaded values.
 */
using UnityEngine;
using System.IO;

public class StockageSaveLoad : MonoBehaviour {

    private StatsPlayer statsPlayer;
    public GameObject PlayerManager;

    private PlayerManager playerManagers;
    public GameObject PlayerObject;

    private SkinsMenu skinsMenu;
    public GameObject SkinsMenuObject;

    private GUImanager guiManager;
    public GameObject GUImanagers;

    void Awake() {
        statsPlayer = PlayerManager.GetComponent<StatsPlayer>();
        playerManagers = PlayerObject.GetComponent<PlayerManager>();
        skinsMenu = SkinsMenuObject.GetComponent<SkinsMenu>();
        guiManager = GUImanagers.GetComponent<GUImanager>();
        // Load must run before the GUI refreshes below; otherwise they would show the initial
        // values instead of the saved ones.
        Load();
        guiManager.UIhautDroite();
        guiManager.currentLevel();
        guiManager.VerifieLevel();
        guiManager.UIHautGauche();
    }
    
    public void Save() {
        LightDarkData data = new LightDarkData();

        // StatsPlayer works out Level from Xp using integer division: Xp 250 at actuelLevel 1
        // gives 250 / (100 + 50) = 1.
        data.S_LevelPlayer = statsPlayer.Level;
        data.S_XpPlayer = statsPlayer.Xp;
        data.S_PointAmelioration = statsPlayer.PointsAmelioration;
        data.S_SpeedPlayer = statsPlayer.SpeedPlayer;
        data.S_lifePlayer = statsPlayer.LifePlayer;
        data.S_ActualLevel = guiManager.actuelLevel;
        data.S_Light = statsPlayer.NombreLight;
        data.S_LightBleu = statsPlayer.NombreLightBleu;
        data.S_LightRouge = statsPlayer.NombreLightRouge;
        data.S_LightJaune = statsPlayer.NombreLightJaune;
        // The arrays are assigned by reference, and JsonUtility writes their contents when the
        // object is serialized.
        data.S_SkinsUnlockedBlanc = skinsMenu.SkinsAcheteBlanc;
        data.S_SkinsUnlockedBleu = skinsMenu.SkinsAcheteBleu;
        data.S_SkinsUnlockedRouge = skinsMenu.SkinsAcheteRouge;
        data.S_SkinsUnlockedJaune = skinsMenu.SkinsAcheteJaune;
        data.S_KillRecord = guiManager.killedRecordLocked;
        data.S_TimerRecord = guiManager.timerLockedRecord;

        // The whole file is overwritten on every save, and Load reads from the same path.
        File.WriteAllText(Application.persistentDataPath + "/LightDarkRPG.hdw", JsonUtility.ToJson(data));
    }

    public void Load() {
        // If there is no file, nothing is changed and the components keep their initial values.
        if (File.Exists(Application.persistentDataPath + "/LightDarkRPG.hdw")){
            LightDarkData data;
            try {
                data = JsonUtility.FromJson<LightDarkData>(File.ReadAllText(Application.persistentDataPath + "/LightDarkRPG.hdw"));
            }
            catch (System.ArgumentException) {
                // Malformed JSON throws ArgumentException, and the load stops before any state is
                // changed.
                return;
            }
            if (data == null) {
                return;
            }

            // Setting Level only changes StatsPlayer's stored field; its getter still works the
            // level out from Xp.
            statsPlayer.Level = data.S_LevelPlayer;
            statsPlayer.Xp = data.S_XpPlayer;
            statsPlayer.PointsAmelioration = data.S_PointAmelioration;
            statsPlayer.SpeedPlayer = data.S_SpeedPlayer;
            statsPlayer.LifePlayer = data.S_lifePlayer;
            guiManager.actuelLevel = data.S_ActualLevel;
            statsPlayer.NombreLight = data.S_Light;
            statsPlayer.NombreLightBleu = data.S_LightBleu;
            statsPlayer.NombreLightRouge = data.S_LightRouge;
            statsPlayer.NombreLightJaune = data.S_LightJaune;
            // This replaces SkinsMenu's arrays with the ones read from the file, so their length
            // comes from the saved data.
            skinsMenu.SkinsAcheteBlanc = data.S_SkinsUnlockedBlanc;
            skinsMenu.SkinsAcheteBleu = data.S_SkinsUnlockedBleu;
            skinsMenu.SkinsAcheteRouge = data.S_SkinsUnlockedRouge;
            skinsMenu.SkinsAcheteJaune = data.S_SkinsUnlockedJaune;
            guiManager.killedRecordLocked = data.S_KillRecord;
            guiManager.timerLockedRecord = data.S_TimerRecord;
        }
    }
}

/// <summary>
/// Marked serializable so JsonUtility maps each public field to a JSON key of the same name; if a
/// key is missing from the file, that field keeps its default.
/// </summary>
[System.Serializable]
public class LightDarkData {
    
    public float S_LevelPlayer;
    public int S_XpPlayer, S_PointAmelioration;
    public float S_SpeedPlayer;
    public int S_lifePlayer, S_ActualLevel;
    public int S_Light, S_LightBleu, S_LightRouge, S_LightJaune;
    public bool[] S_SkinsUnlockedBlanc;
    public bool[] S_SkinsUnlockedBleu;
    public bool[] S_SkinsUnlockedRouge;
    public bool[] S_SkinsUnlockedJaune;
    public int S_KillRecord;
    public float S_TimerRecord;
}
