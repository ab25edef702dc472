using UnityEngine;

/// <summary>
/// Stats and light balances kept between runs. They are copied into PlayerManager at run start and
/// written to disk by StockageSaveLoad.
/// </summary>
public class StatsPlayer : MonoBehaviour { 

    private int pointsAmelioration, xp; // Points d'amélioration / Points d'XP
    private float level; // Niveau stocké
    private GUImanager guiManager; // Le script GUImanager

    public GameObject GUIMANAGER; // Collection du GameObject

    // Méthode classique

    void Awake() {
        guiManager = GUIMANAGER.GetComponent<GUImanager>();
    }

    // On range les accesseurs en même temps que leurs equivalent private

    public int PointsAmelioration{get{return pointsAmelioration;}set{pointsAmelioration = value;}}
    public int Xp{get{return xp;}set{xp = value;}}
    /// <summary>
    /// Level is recomputed on every read with integer division, then widened to float. For example,
    /// xp 250 with actuelLevel 1 gives 250 / 150 = 1.
    /// </summary>
    public float Level{
        get{ 
            return xp /(100 + 50 * guiManager.actuelLevel);
        }
            // The setter writes only the level field, which the getter never reads, so assigning
            // Level does not change later reads.
            set{level = value;}}
    
    // LES VARIABLES SUIVANTES S'AMELIORE GRACE AUX POINTS D'XP 

    private float speedPlayer = 1.5f;
    public float SpeedPlayer{get{return speedPlayer;}set{speedPlayer = value;}}

    private int lifePlayer = 1;
    public int LifePlayer{get{return lifePlayer;}set{lifePlayer = value;}}

    private int nombreLight;
    public int NombreLight {get{ return nombreLight;}set{nombreLight = value;}}


    // LES ACCESSEURS POUR LES SKINS, UN PEU DIFFERENT CAR NE PEUT PAS ETRE MIS A 0 DE NOUVEAUX SKINS
    // A CHAQUE NEW RUN ET QUIL FAUT QUE LE PLAYER GARDE LE NOMBRE DE LIGHT EN MEMOIRE 

    private int nombreLightBleu;
    public int NombreLightBleu {get{ return nombreLightBleu;}set{nombreLightBleu = value;}}

    private int nombreLightRouge;
    public int NombreLightRouge {get{ return nombreLightRouge;}set{nombreLightRouge = value;}}

    private int nombreLightJaune;
    public int NombreLightJaune {get{ return nombreLightJaune;}set{nombreLightJaune = value;}}

	private void Update() {
        Debug.Log("Level : " + Level);
        Debug.Log("levelM : " + level);
        Debug.Log("XP : " + Xp);
    }

   }
