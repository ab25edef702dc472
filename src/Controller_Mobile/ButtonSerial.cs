/*
 * Shows a cost in Lights on a UI text, with a label chosen by a color key.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonSerial : MonoBehaviour {
    public int CoutEnLIGHT;
    public Text myText;
    public void AfficherLeCout(string colorButton)
    {
        // Only the keys "blanc", "bleu", "jaune" and "rouge" change the text; any other value,
        // null included, leaves it as it was.
        switch (colorButton)
        {
            case "blanc":
                myText.text = CoutEnLIGHT + " Lights";
            break;
            case "bleu":
            myText.text = CoutEnLIGHT + " Blue Lights";
            break;
            case "jaune":
            myText.text = CoutEnLIGHT + " Yellow Lights";
            break;
            case "rouge":
            myText.text = CoutEnLIGHT + " Red Lights";
            break;
        }
    }
 }
