/*
 * Drives one enemy. Awake picks its size stats and sprite set from its tag, Start gives it a
 * random color, and FixedUpdate turns and moves it toward the player. When it touches the player,
 * a matching color damages the enemy and pays out Light. A mismatch costs the player a life and
 * sets TOUCHED, which halts every enemy's chase.
 */
using UnityEngine;

public class MouvementEnnemis : MonoBehaviour
{
    private Transform PlayerTransform;
    private BasicEnnemis actualClass;
    private int colorCreator;
    private int nombreLightColor;
    private PlayerManager PlayerManagers;
    private StatsPlayer statsScript;
    public Sprite[] spriteGrand;
    public Sprite[] spriteMoyen;
    public Sprite[] spritePetit;
    private Sprite[] actualArrayColor;
    private GUImanager guiManagerScript;
    public AudioClip Sfx_Touche;
    public AudioClip Sfx_Mort;
    private AudioSource audioS;


    void Awake ()
    {
        audioS = GetComponent<AudioSource>();
        // Needs objects tagged "Player", "GameManager" and "GUIManager" to exist in the scene when
        // the enemy is created.
        PlayerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        PlayerManagers = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        statsScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<StatsPlayer>();
        guiManagerScript = GameObject.FindGameObjectWithTag("GUIManager").GetComponent<GUImanager>();
        // The tag must be "Grand", "Moyen" or "Petit"; any other tag leaves actualClass and the
        // sprite array unset.
        switch (this.gameObject.tag)
        {
            case "Grand":

                actualClass = new BasicGrandEnnemis();
                actualArrayColor = spriteGrand;
                break;
            case "Moyen":

                actualClass = new BasicMoyenEnnemis();
                actualArrayColor = spriteMoyen;
                break;
            case "Petit":

                actualClass = new BasicPetitEnnemis();
                actualArrayColor = spritePetit;
                break;
            
        }
        
    }
	void Start ()
    {
       

        // The int overload excludes the maximum, so colorCreator is 1, 2 or 3. Each sprite array
        // needs blue, red and yellow at indexes 0, 1 and 2.
        colorCreator = Random.Range(1, 4);
        if (colorCreator == 1)
        {
            actualClass.ColorEnnemi = "bleu";
            GetComponent<SpriteRenderer>().sprite = actualArrayColor[0];
        }
        else if (colorCreator == 2)
        {
            actualClass.ColorEnnemi = "rouge";
            GetComponent<SpriteRenderer>().sprite = actualArrayColor[1];
        }
        else if (colorCreator == 3)
        {
            actualClass.ColorEnnemi = "jaune";
            GetComponent<SpriteRenderer>().sprite = actualArrayColor[2];
        }

    }
	
	
	void FixedUpdate ()
    {

        // Enemies freeze while the player is TOUCHED or UNKILLABLE.
        if (PlayerManagers.etatActuel != PlayerManager.ETATJOUEUR.TOUCHED && PlayerManagers.etatActuel != PlayerManager.ETATJOUEUR.UNKILLABLE)
        {
            Vector3 difference = PlayerTransform.transform.position - transform.position;
            difference.Normalize();
            // Aims the local x-axis at the player, so the Translate along x below moves the enemy
            // straight toward them at SpeedEnnemi units per second.
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rotationZ);
            transform.Translate(actualClass.SpeedEnnemi * Time.deltaTime, 0, 0);

        }


    }
    /// <summary>
    /// Light and colored Light are added on every matching hit, but XP, the kill count and
    /// destruction come only once life reaches zero. For example, a large enemy pays 105 Light, 60
    /// colored Light and 30 XP over its three hits.
    /// </summary>
    void Dead()
    {
        audioS.clip = Sfx_Mort;
        audioS.Play();
        statsScript.NombreLight += actualClass.DropLightEnnemi;
        nombreLightColor = actualClass.DropColorLightEnnemi;
        if (actualClass.ColorEnnemi == "bleu")
        {
            statsScript.NombreLightBleu += nombreLightColor;

        }
        else if (actualClass.ColorEnnemi == "rouge")
        {
            statsScript.NombreLightRouge += nombreLightColor;
        }
        else if(actualClass.ColorEnnemi == "jaune")
        {
            statsScript.NombreLightJaune += nombreLightColor;
        }

        if (actualClass.LifeEnnemi <= 0)
        {

            statsScript.Xp += actualClass.DropXp;
            guiManagerScript.killedRecord += 1;
            Destroy(gameObject);
           

        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {

            // Colors are compared as strings, so ColorPlayer must use the same "bleu", "rouge" or
            // "jaune" values.
            if (PlayerManagers.ColorPlayer == actualClass.ColorEnnemi)
            {


                actualClass.LifeEnnemi -= 1;
                Dead();
                
            }
            else
            {
                
                // On a mismatch the player loses one life per contact, and the enemy is left as it
                // is.
                PlayerManagers.lifeP -= 1;
                PlayerManagers.etatActuel = PlayerManager.ETATJOUEUR.TOUCHED;
            }

        }
    }
}
