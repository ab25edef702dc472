using UnityEngine;

/// <summary>
/// Holds the player's per-run state: the sprite for each of the four colors, current life and
/// speed, the collider radius, and a small state machine driven from Update.
/// </summary>
public class PlayerManager : MonoBehaviour {

    public GameObject GManager; // Collection de l'objet GManager (=GUIMaanager)


    public Sprite BLANC, ROUGE, JAUNE, BLEU; // Les variables qui vont stocker les différentes apparences du personnage.

    private SpriteRenderer sprRendPlayer; // Stockage du component SpriteRenderer

    private RandomSpawn rdmSpawn; // Neccessaire pour impl de la fonction RetourMenu

    public GameObject RdmSpawnObject; // Collection de l'objet cible

    // POUR LA GESTION DES STATS PLAYER AVEC LES POINTS INVESTI

    private StatsPlayer statsPlayerScript; //Collection du script "StatsPlayer"

    public GameObject statPlayerObject; // collection du GameObject référent

    public int lifeP { get; set; } // récupère la vie en fonction d'un objet extérieur
    public float speedP { get; set; } // Idem mais pour la vitesse du joueur


    public ETATJOUEUR etatActuel; // Comme des brachement conditionnel 

    private int timerInvulnerable; // Compteur du délai d'invulnérabilité
    private float tailleBoxColliderInitial; // Stocke la tailleInitial du CE

    private CircleCollider2D bxc; // Stock le CircleCollider2D

    private string colorPlayer = "blanc"; // couleur du joueur au begining
    public string ColorPlayer { get{return colorPlayer;} set{colorPlayer = value;} } // accesseur pour colorPlayer

    // ON S'OCCUPE DE L'OPACIFIER DE PLAYER QUANT IL Y A COLLISION / EN COMMONS TOUJOURS
    private Color colorTouched = new Color (255, 255, 255, 0);
    private Color colorNormal = new Color (255, 255, 255,255);
    // JUSQUA ICI /--/

	// Use this for initialization
	void Awake () { // On syncrhonise les scripts avant les autres fichiers s'intéresse à ces variables
        rdmSpawn = RdmSpawnObject.GetComponent<RandomSpawn>(); // Pour le retour au menu

        sprRendPlayer = GetComponent<SpriteRenderer>();
        sprRendPlayer.sprite = BLANC;

        bxc = GetComponent<CircleCollider2D>();

        // The starting radius is kept here because PlayerTouched sets it to 0, and both the end of
        // invulnerability and StartNewRun restore it from this value.
        tailleBoxColliderInitial = bxc.radius;
    }

    /// <summary>
    /// Resets color, collider, opacity and position, then reads life and speed from StatsPlayer
    /// again, so each run starts from the invested stats. Changes to lifeP during a run are never
    /// written back.
    /// </summary>
    public void StartNewRun() {
        SwitchColor("blanc");
        bxc.radius = tailleBoxColliderInitial;

        sprRendPlayer.color = colorNormal; // color GO

        transform.position = Vector3.zero; // Position GO

        // Pour la personnalisation des stats
        statsPlayerScript = statPlayerObject.GetComponent<StatsPlayer>();
        lifeP = statsPlayerScript.LifePlayer;
        speedP = statsPlayerScript.SpeedPlayer;
    }

    // A chaque fois qu'on effectue un charcheur d'état
    void Update () {
        // NORMAL has no case, so nothing happens per frame in that state.
        switch(etatActuel){
            case ETATJOUEUR.TOUCHED:
                PlayerTouched();
                break;

            case ETATJOUEUR.UNKILLABLE: // Pour le test de la vie avec les points investi dans les stats
                UnKillable();
                break;
        }
	}

    private void PlayerIsDead() {
        // Death is tested only from PlayerTouched, so it is checked only while the state is
        // TOUCHED.
        if (lifeP <= 0) { // Le bout de code qui est conditionnel pour le déclance de la fonction de menu


            Debug.Log("Vous êtes mort ! ");
            rdmSpawn.RetourMenu();

            GManager.GetComponent<GUImanager>().FinDeRun();
            
        }
    }

    // Fonction d'état touché
    private void PlayerTouched() {

        PlayerIsDead();

        sprRendPlayer.color = colorTouched;
        // A radius of 0 removes the collision area for the whole invulnerability window.
        bxc.radius = 0;

        // This counts frames, not seconds. The counter goes up before the test, so the state
        // returns to NORMAL on the 121st Update spent in TOUCHED, which is about 2 s at 60 fps.
        timerInvulnerable ++;

        if (timerInvulnerable > 120){
            bxc.radius = tailleBoxColliderInitial;
            timerInvulnerable = 0;
            sprRendPlayer.color = colorNormal;
            SwitchColor("blanc");
            etatActuel = ETATJOUEUR.NORMAL; 
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive. An unknown string is still stored in colorPlayer but
    /// leaves the sprite unchanged.
    /// </summary>
    public void SwitchColor(string color) {  // Ne pas supprimer le switch copie les lignes desd ui dessu et ajoutes le
                                             // sprite voulue. Puis dans le bouton "Inspecteur" du GameObject "Sprite" respec les élements des listes 
                                             //  On maintient un bout en fin etape le sprite tant que le dessin qu'on souhaite y mettre n'est pas fini
        colorPlayer = color;
        switch (color) {
            case "bleu":
                sprRendPlayer.sprite = BLEU;
                break;
            case "jaune":
                sprRendPlayer.sprite = JAUNE;
                break;
            case "rouge":
                sprRendPlayer.sprite = ROUGE;
                break;
            case "blanc":
                sprRendPlayer.sprite = BLANC;
                break;
        }
    }

    // Fonction UNKILLABLE
    private void UnKillable() {
        // This runs every frame, so life stays pinned at 1000 until the state changes.
        lifeP = 1000;
    }

    //Les différents états avec enumeration
    public enum ETATJOUEUR {
        /// <summary>
        /// Unity stores enum fields set in the inspector by their numeric value, so reordering
        /// these changes what scenes and prefabs contain.
        /// </summary>
        NORMAL, // 0
        TOUCHED, // 1
        UNKILLABLE // 2
    }
}
