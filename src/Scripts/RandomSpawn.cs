/*
 * Spawns enemies of random size at random positions during a run, under a cap that grows over
 * time. StartInvoking calls CreateEnnemi every second. FixedUpdate raises the cap and spawns an
 * extra enemy every 8 seconds. RetourMenu stops spawning, destroys the remaining enemies and
 * resets the counters.
 */
using UnityEngine;

public class RandomSpawn : MonoBehaviour {
    private BasicEnnemis basicEnnemiScript;
    private int rngCreator;
    /// <summary>
    /// Counts spawns, not living enemies. It only returns to 0 in RetourMenu, so deaths don't free
    /// room under the cap.
    /// </summary>
    private int ennemiCount;
    public GameObject EnnemiPetit;
    public GameObject EnnemiMoyen;
    public GameObject EnnemiGrand;
    private int maxEnnemiCount = 20;
    private float timerGame;
    private PlayerManager PlayerManagers;

    void Awake ()
    {
        PlayerManagers = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
    }
   void CreateEnnemi()
    {
        basicEnnemiScript = new BasicEnnemis();
        // The values 1, 2 and 3 pick small, medium or large with equal chance. Positions fall in a
        // 20 × 20 square around the origin at z = 1.
        rngCreator = Random.Range(1, 4);
        float CoordonatesX = Random.Range(-10f, 10f);
        float CoordonatesY = Random.Range(-10f, 10f);

        // Once the count reaches the cap, the one-second calls add nothing. New enemies then come
        // only as the cap rises, about one every 8 seconds.
        if (ennemiCount < maxEnnemiCount)
        {
            if (rngCreator == 1)
            {

                Instantiate(EnnemiPetit, new Vector3(CoordonatesX, CoordonatesY, 1), Quaternion.identity);
                
            }else if (rngCreator == 2)
            {
                Instantiate(EnnemiMoyen, new Vector3(CoordonatesX, CoordonatesY, 1), Quaternion.identity);
            }else if (rngCreator == 3)
            {
                Instantiate(EnnemiGrand, new Vector3(CoordonatesX, CoordonatesY, 1), Quaternion.identity);
            }

            ennemiCount++;
        }
        
    }
    /// <summary>
    /// Spawns two fixed enemies, a small one on the left and a large one on the right, neither
    /// counted toward the cap.
    /// </summary>
    public void TutorielCreator()
    {
        Instantiate(EnnemiPetit, new Vector3(-14.7f, 8.6f, 1), Quaternion.identity);
        Instantiate(EnnemiGrand, new Vector3(14.7f, 8.6f, 1), Quaternion.identity);
    }

    public void RetourMenu()
    {
        CancelInvoke("CreateEnnemi");
        // Enemies are found by their size tags, so any enemy without one of these tags survives
        // the return to the menu.
        foreach (GameObject ennemi in GameObject.FindGameObjectsWithTag("Grand")) Destroy(ennemi);
        foreach (GameObject ennemi in GameObject.FindGameObjectsWithTag("Moyen")) Destroy(ennemi);
        foreach (GameObject ennemi in GameObject.FindGameObjectsWithTag("Petit")) Destroy(ennemi);
        ennemiCount = 0;
        timerGame = 0f;
        maxEnnemiCount = 20;





    }
    public void StartInvoking()
    {
        InvokeRepeating("CreateEnnemi", 1.0f,1.0f);

    }
    void FixedUpdate()
    {
        // The timer pauses while the player is UNKILLABLE, so the cap doesn't grow then.
        // Time.deltaTime here is the fixed step.
        if (PlayerManagers.etatActuel != PlayerManager.ETATJOUEUR.UNKILLABLE)
        {
            timerGame += Time.deltaTime;
            if (timerGame > 8)
            {
                maxEnnemiCount += 1;
                CreateEnnemi();
                timerGame = 0;
            }
        }
    }
}
