/*
 * Moves the player and changes its color from mouse or touch positions converted to world space,
 * split by horizontal distance from linkPlayer. A press less than 6 units to the right of
 * linkPlayer, or anywhere to its left, steers the player. A press 7.5 units or more to the right
 * picks a color through PlayerManager.SwitchColor. A press in between does nothing. All input is
 * ignored while PlayerObject is inactive in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour {

    public Transform linkPlayer;
    public Transform linkColorPlayer;
    private Vector3 firstPositionTouch;
    private Vector3 firstPositionTouch2;
    private PlayerManager PlayerScript;
    public Transform PlayerTransform;
    public GameObject PlayerObject;
    private bool ControllerLocked;


	void Awake ()
    {
        // Cached because Update reads speedP and calls SwitchColor on this component every frame.
        PlayerScript = PlayerObject.GetComponent<PlayerManager>();
        PlayerTransform.transform.position = Vector3.zero;
        firstPositionTouch = linkPlayer.position;
        firstPositionTouch2 = linkColorPlayer.position;


    }
	
	

    void Update()
    {

        // The lock follows the player's active state, so the controls stop whenever PlayerObject
        // is deactivated.
        if(PlayerObject.activeInHierarchy)
        {
            ControllerLocked = false;
        }
        else if(!PlayerObject.activeInHierarchy)
        {
            ControllerLocked = true;
        }

        if (!ControllerLocked)
        {
            if (Input.GetMouseButton(0))
            {
                // The difference has no lower bound, so presses to the left of linkPlayer also
                // count as movement input.
                if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - linkPlayer.transform.position.x <= 6f)
                {
                    Vector3 vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    float x = vec.x - linkPlayer.transform.position.x;
                    float y = vec.y - linkPlayer.transform.position.y;

                    if (Mathf.Abs(x) > Mathf.Abs(y))
                    {
                        vec.x = x > 0 ? 1 : -1;
                    }
                    else
                    {
                        vec.y = y > 0 ? 1 : -1;
                    }

                    // Each axis offset is clamped to ±2.15, so distant presses don't move the
                    // player faster. For example, an offset of (5, 1) with speedP 3 and a 0.02 s
                    // frame moves the player by (0.129, 0.06).
                    if (x>2.15f)
                    {
                        x = 2.15f;
                    }
                    if(y>2.15f)
                    {
                        y = 2.15f;
                    }
                    if (x<-2.15f)
                    {
                        x = -2.15f;
                    }
                    if (y<-2.15f)
                    {
                        y = -2.15f;
                    }
                    PlayerTransform.position += new Vector3(x * PlayerScript.speedP * Time.deltaTime, y * PlayerScript.speedP * Time.deltaTime, 0);
                    
                }
            }

            if (Input.GetMouseButton(0))
            {
                if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - linkPlayer.transform.position.x >= 7.5f)
                {
                    Vector3 vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // Color offsets are measured from linkColorPlayer, while the region test above
                    // measures from linkPlayer.
                    float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - linkColorPlayer.transform.position.x;
                    float y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - linkColorPlayer.transform.position.y;

                    if (Mathf.Abs(x) > Mathf.Abs(y))
                    {
                        vec.x = x > 0 ? 1 : -1;
                    }
                    else
                    {
                        vec.y = y > 0 ? 1 : -1;
                    }
                    // A press above the color anchor picks blue. Below it, left picks red and
                    // right picks yellow. An exact zero on the deciding axis leaves the color
                    // unchanged.
                    if (y > 0)
                    {
                        
                       PlayerScript.ColorPlayer = "bleu";
                       PlayerScript.SwitchColor("bleu");                    
                    }
                    else if (y < 0)
                    {

                        if (x < 0)
                        {
                            PlayerScript.ColorPlayer = "rouge";
                            PlayerScript.SwitchColor("rouge");                            
                        }
                        else if (x > 0)
                        {
                            
                        PlayerScript.ColorPlayer = "jaune";
                        PlayerScript.SwitchColor("jaune");
                            
                        }
                    }
                }
            }
        }
    }
}
