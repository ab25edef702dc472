using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The shop shows 10 skins of one color at a time. Each button either buys a skin, paid in that
/// color's light, or equips an already bought one.
/// </summary>
public class SkinsMenu : MonoBehaviour {
    public GameObject[] objetsAfficheur; // Les objets qui afficheront les skins obtenables dans le shop
    private Sprite[] SkinsAffiche; // Les skins qui seront afficher donc les skins qui seront affichable sur les 4 objets
                                   // affichable : la liste affichera le nombre correspondant

    public Sprite[] SkinsBlanc; // Skins blanc
    public Sprite[] SkinsBleu; // Skins bleu
    public Sprite[] SkinsRouge; // Skins Rouge
    public Sprite[] SkinsJaune; //Skins Jaune

    public Sprite[] InGameSkinsBlanc;
    public Sprite[] InGameSkinsBleu;
    public Sprite[] InGameSkinsRouge;
    public Sprite[] InGameSkinsJaune;
    

    public Button[] ListButtons; // alias pour les boutons

    private GameObject EorAButton; // le GO button en question
    
    public GameObject PlayerManagerq; // Collection du GO PlayerManager

    private StatsPlayer statsPlayers; // le script stats player 

    private int nombrelight; //Stocke le nombrelight "visé" par la fonction "AchatButton"

    private string nameForArrayButton; // le name pour le trouver dans le tableau

    private PlayerManager plManager; // le plmanage script

    public GameObject PlayerObject; // collection du GO PLayer

    private string couleurDuBouton; //stockera la couleur du bouton appuyé 

    public string[] ListButtonNames; // va prendre les noms de tous les boutons

    private int search; // Notre index de boucle vaut search ( search permet de savoir quel bouton a été activé )

    public Sprite spr_Buy; // Sprite représentatif de l'objet qu'on peut acheter 
    public Sprite spr_Equip; // Sprite représentatif de l'objet qu'on a acheté et qu'on montre la possibilité de l'équiper

    /// <summary>
    /// AffichageSkins points this at one of the four arrays below, not at a copy, so a purchase
    /// written to SkinsAcheteX is seen here at once. If Load replaces those arrays, this keeps the
    /// old one until AffichageSkins runs again.
    /// </summary>
    private bool[] SkinsAcheteAffiche = new bool[10]; // array de boolean pour lui faire prendre différentes couleurs selon les couleurs achetées
    public bool[] SkinsAcheteBlanc = new bool[10]; // array de boolean qui stocke le fait qu'on achete ou equipe un skins blanc
    public bool[] SkinsAcheteBleu = new bool[10]; // idem pour le bleu
    public bool[] SkinsAcheteRouge = new bool[10]; // idem pour le rouge
    public bool[] SkinsAcheteJaune = new bool[10]; // idem pour le jaune

    private StockageSaveLoad stockSave; // Collection StockageSaveLoad

    public GameObject StockageObject; // Collection du GO StockageSaveLoad

    public GameObject ShopPopup; // Collection du GO ShopPopup

    public GameObject SoundManager; // Collection du GO SoundManager

    private AudioSource soundM; // Collection de l'AudioSource dans SoundManager

    void Awake(){
        soundM = SoundManager.GetComponent<AudioSource>();
        statsPlayers = PlayerManagerq.GetComponent<StatsPlayer>(); // Pour le prix du shop on a besoin d'acceder à notre variable nombreLight
        plManager = PlayerObject.GetComponent<PlayerManager>(); // Pour équiper les skins qu'on veut utiliser
        stockSave = StockageObject.GetComponent<StockageSaveLoad>(); // Pour la sauvegarde des achats
    }
 
    // --------------------------                                           AFFICHAGE SKINS               ------------------------ 
    public void AffichageSkins(string nameB) {

        // An unknown name leaves the previous color, skins and bought flags in place. Before the
        // first valid call, SkinsAffiche is null.
        switch(nameB) {
            case "SkinsBlancButton":
                couleurDuBouton = "blanc";
                SkinsAffiche = SkinsBlanc;
                SkinsAcheteAffiche = SkinsAcheteBlanc;
                break;

            case "SkinsBleuButton":
                couleurDuBouton = "bleu";
                SkinsAffiche = SkinsBleu;
                SkinsAcheteAffiche = SkinsAcheteBleu;
                break;

            case "SkinsRougeButton":
                couleurDuBouton = "rouge";
                SkinsAffiche = SkinsRouge;
                SkinsAcheteAffiche = SkinsAcheteRouge;
                break;

            case "SkinsJauneButton":
                couleurDuBouton = "jaune";
                SkinsAffiche = SkinsJaune;
                SkinsAcheteAffiche = SkinsAcheteJaune;
                break;
        }

            // The order is: button prices and sprites, then the skin previews, then the click
            // handlers that depend on the same bought flags.
            AfficherPrix();
            LoadLesSkins();
            AchatOuEquip();
    }

    //                                          ---------  AFFICHE LE PRIX DES SKINS QUON EST SUSCEPTIBLE D'ACHETER -------------
    private void AfficherPrix() {
        // The bound is fixed at 10, so ListButtons, objetsAfficheur, every skin array and every
        // bought array need at least 10 entries.
        for (int boucle = 0; boucle < 10; boucle++) {
            ListButtons[boucle].GetComponent<ButtonSerial>().AfficherLeCout(couleurDuBouton);

            if(!SkinsAcheteAffiche[boucle]) {
                ListButtons[boucle].GetComponent<Image>().sprite = spr_Buy;
            }
            else if (SkinsAcheteAffiche[boucle]) {
                ListButtons[boucle].GetComponent<Image>().sprite = spr_Equip;
            }
        }
    }

    private void LoadLesSkins() {
        for (int boucle = 0; boucle < 10; boucle++) {
            objetsAfficheur[boucle].GetComponent<Image>().sprite = SkinsAffiche[boucle];
        }
    }

    // ---------------------- POUR L'ACHAT DES SKINS ET DONC INTERACTION AVEC LE SHOP POPUP / PlAYER MANAGER -------------
    private void AchatOuEquip() { // Méthode responsable de gérer les émissions depuis les bouton : soit autorise l'achat soit autorise l'equip
        // This loop is bounded by ListButtons.Length but indexes the bought flags, so each bought
        // array must be at least as long as ListButtons.
        for (int i = 0; i< ListButtons.Length; i++) {
            if (!SkinsAcheteAffiche[i]) { // ne test que les skins qu'on n'a pas achete
                // Clearing first keeps exactly one handler per button across repeated calls.
                // RemoveAllListeners does not remove listeners set in the inspector.
                ListButtons[i].onClick.RemoveAllListeners();
                ListButtons[i].onClick.AddListener(AchatButton);
            }
            else if (SkinsAcheteAffiche[i]) { // ne test que les skins qu'on a achete
                ListButtons[i].onClick.RemoveAllListeners();
                ListButtons[i].onClick.AddListener(EquipButton);
            }
        }
    }

    private void AchatButton() { // fonction qui gère l'achat du skins

        // The clicked button is found by its GameObject name. Its position in ListButtonNames is
        // the skin index, so names must be unique and appear in that list.
        nameForArrayButton = EventSystem.current.currentSelectedGameObject.name;
        soundM.Play();

        Debug.Log(nameForArrayButton);
        Debug.Log(System.Array.IndexOf(ListButtonNames, nameForArrayButton));

        // If the color matches no case, nombrelight keeps its value from the previous purchase.
        switch(couleurDuBouton) {
                case "blanc":
                    nombrelight = statsPlayers.NombreLight; // le nombre de light blanc / gris
                    break;

                case "bleu":
                    nombrelight = statsPlayers.NombreLightBleu; // le nombre de light bleu
                    break;

                case "rouge":
                    nombrelight = statsPlayers.NombreLightRouge; // le nombre de light rouge
                    break;

                case "jaune":
                    nombrelight = statsPlayers.NombreLightJaune; // le nombre de light jaune
                    break;
            }

        // On test avec la fonction 'EventSystem' : soit avec le nomre de lumière associée à la couleur skins
        // avec la donnée du sript button Serial
        // on s'assure d'assez de lumière
        if (nombrelight >= EventSystem.current.currentSelectedGameObject.GetComponent<ButtonSerial>().CoutEnLIGHT) {

            // The cost is compared only against the balance of the currently shown color, for
            // example 40 light bleu against a cost of 30.
            search = System.Array.IndexOf(ListButtonNames, nameForArrayButton);

            switch(couleurDuBouton) {
                case "blanc":
                    // This guard stops a second charge for the same skin.
                    if (!SkinsAcheteBlanc[search]) { // ouvre le choix de retirer la lumière nécessaire
                        statsPlayers.NombreLight -= EventSystem.current.currentSelectedGameObject.GetComponent<ButtonSerial>().CoutEnLIGHT;
                        SkinsAcheteBlanc[search] = true; // marque ce skins comme acheté
                    }
                    break;

                case "bleu":
                    if (!SkinsAcheteBleu[search]) { // idem
                        statsPlayers.NombreLightBleu -= EventSystem.current.currentSelectedGameObject.GetComponent<ButtonSerial>().CoutEnLIGHT;
                        SkinsAcheteBleu[search] = true;
                    }
                    break;

                case "rouge":
                    if (!SkinsAcheteRouge[search]) { // idem
                        statsPlayers.NombreLightRouge -= EventSystem.current.currentSelectedGameObject.GetComponent<ButtonSerial>().CoutEnLIGHT;
                        SkinsAcheteRouge[search] = true;
                    }
                    break;

                case "jaune":
                    if (!SkinsAcheteJaune[search]) { // idem
                        statsPlayers.NombreLightJaune -= EventSystem.current.currentSelectedGameObject.GetComponent<ButtonSerial>().CoutEnLIGHT;
                        SkinsAcheteJaune[search] = true;
                    }
                    break;
            }

            // GUImanager must sit on this same GameObject. The call refreshes the displayed
            // balance after the deduction.
            this.GetComponent<GUImanager>().UIhautDroite();

            // The display is refreshed and handlers are rebound so the bought skin now equips, and
            // then Save runs so the purchase is kept.
            AfficherPrix(); // passage impératif pour recalculer le nombre de light & couleur bouton 
            AchatOuEquip(); // Permet de pouvoir choisir entre acheter ou equipper cet objet
            stockSave.Save(); // La sauvegarde
        }
        else if (nombrelight < EventSystem.current.currentSelectedGameObject.GetComponent<ButtonSerial>().CoutEnLIGHT) {
                // When there is not enough light, nothing is deducted and the shop popup opens
                // instead.
                this.GetComponent<GUImanager>().OnShopMenu(); // ouvre le shop
                ShopPopup.SetActive(true); // quand on n'a pas assez de lumière pour ce skins
                AchatOuEquip();
            
                Debug.Log("Shop opened");
            }
    }

        /// <summary>
        /// This replaces PlayerManager's sprite for the shown color. The visible player sprite
        /// changes only on the next SwitchColor with that color. The InGameSkins arrays use the
        /// same index order as ListButtonNames.
        /// </summary>
        private void EquipButton() { // Une fonction responsable d'equipper un Skins
            soundM.Play();
            nameForArrayButton = EventSystem.current.currentSelectedGameObject.name;
            search = System.Array.IndexOf(ListButtonNames, nameForArrayButton);

            switch(couleurDuBouton) {
                case "blanc":
                    plManager.BLANC = InGameSkinsBlanc[search];
                    break;

                case "bleu":
                    plManager.BLEU = InGameSkinsBleu[search];
                    break;

                case "rouge":
                    plManager.ROUGE = InGameSkinsRouge[search];
                    break;

                case "jaune":
                    plManager.JAUNE = InGameSkinsJaune[search];
                    break;
            }
        }
}
