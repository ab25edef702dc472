/*
 * Applies virtual joystick input each physics step. The move stick pushes the player's Rigidbody2D
 * with a force scaled by PlayerManager.speedP, and a second stick chooses the player's color.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;

public class Controller2 : MonoBehaviour {

	public GameObject Player;
	private Rigidbody2D rb_Player;
    private PlayerManager PlayerScript;

	// Use this for initialization
	void Start () {
		PlayerScript = Player.GetComponent<PlayerManager> ();
		rb_Player = Player.GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate () {
        Vector2 moveMobile = new Vector2 (CrossPlatformInputManager.GetAxis("Horizontal"),CrossPlatformInputManager.GetAxis("Vertical"));
        moveMobile *= PlayerScript.speedP;
        // For example, full deflection (1, 0) with speedP 3.4 gives a force of (2, 0) after
        // dividing by 1.7.
        rb_Player.AddForce(moveMobile / 1.7f);

        Vector2 MoveColorMobile = new Vector2(CrossPlatformInputManager.GetAxis("Horizontal_Color"), CrossPlatformInputManager.GetAxis("Vertical_Color"));
        // Up picks blue, down-left red and down-right yellow. A centered stick keeps the current
        // color, while a held stick calls SwitchColor again every step.
        if (MoveColorMobile.y > 0)
        {

            PlayerScript.ColorPlayer = "bleu";
            PlayerScript.SwitchColor("bleu");
        }
        else if (MoveColorMobile.y < 0)
        {

            if (MoveColorMobile.x < 0)
            {
                PlayerScript.ColorPlayer = "rouge";
                PlayerScript.SwitchColor("rouge");
            }
            else if (MoveColorMobile.x > 0)
            {

                PlayerScript.ColorPlayer = "jaune";
                PlayerScript.SwitchColor("jaune");

            }
        }
      
    }
  
   
}
