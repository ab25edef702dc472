/*
 * Grants in-game currency for completed store purchases. Fulfill maps a product id to a pack of
 * Light and colored Light and adds it to StatsPlayer. ThanksPurchase then shows a thank-you image,
 * refreshes the currency texts through GUImanager and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPsimple : MonoBehaviour {

    private StatsPlayer stPlayer;
    public GameObject stPlayer_Object;
    public GameObject img_TyPurchase;
    private GUImanager guiManager;
    public GameObject GUImanagers;

    void Awake()
    {
        guiManager = GUImanagers.GetComponent<GUImanager>();
        stPlayer = stPlayer_Object.GetComponent<StatsPlayer>();
    }


   /// <summary>
   /// Takes a Unity IAP Product. A null product does nothing, and an unknown id is only logged, so
   /// neither grants currency.
   /// </summary>
   public void Fulfill(Product product)
    {
        if (product != null)
        {
            switch (product.definition.id)
            {
                case "ld_pack_1":
                    stPlayer.NombreLight += 1000;
                    stPlayer.NombreLightBleu += 250;
                    stPlayer.NombreLightJaune += 250;
                    stPlayer.NombreLightRouge += 250;
                    // The coroutine runs on this component, so if this GameObject is deactivated
                    // during the wait, it stops and the image stays shown.
                    StartCoroutine(ThanksPurchase());
                    Debug.Log("PACK 1 Acheté et ajouté");

                    break;
                case "ld_pack_2":
                    stPlayer.NombreLight += 5000;
                    stPlayer.NombreLightBleu += 800;
                    stPlayer.NombreLightJaune += 800;
                    stPlayer.NombreLightRouge += 800;
                    StartCoroutine(ThanksPurchase());
                    Debug.Log("PACK 2 Acheté et ajouté");
                    break;
                case "ld_pack_3":
                    stPlayer.NombreLight += 12000;
                    stPlayer.NombreLightBleu += 1600;
                    stPlayer.NombreLightJaune += 1600;
                    stPlayer.NombreLightRouge += 1600;
                    StartCoroutine(ThanksPurchase());
                    Debug.Log("PACK 3 Acheté et ajouté");
                    break;
                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
                    break;
            }
        }
    }

    IEnumerator ThanksPurchase()
    {
        img_TyPurchase.SetActive(true);
        guiManager.UIhautDroite();
        // StockageSaveLoad must be on the same GameObject as this script, unlike StatsPlayer and
        // GUImanager, which come from assigned objects.
        GetComponent<StockageSaveLoad>().Save();
        // The thank-you image stays up for 1.2 seconds of scaled time.
        yield return new WaitForSeconds(1.2f);
        img_TyPurchase.SetActive(false);
    }
}
