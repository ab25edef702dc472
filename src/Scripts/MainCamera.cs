/*
 * Keeps the camera at its starting offset from the player. LateUpdate runs after each frame's
 * Update movement.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {

	public Transform PlayerTrans;
    private Vector3 offset;
	void Start () {
        offset = transform.position - PlayerTrans.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
        transform.position = PlayerTrans.transform.position +offset;
	}
}
