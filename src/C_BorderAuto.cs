/*
 * Once in Awake, moves the object horizontally to the main camera's left or right screen edge, or
 * to world x 0. Y and z are kept, and other anchors leave it unmoved.
 */
using UnityEngine;

public class C_BorderAuto : MonoBehaviour {

    public TextAnchor me_position;

	// Use this for initialization
	void Awake () {
		if (me_position == TextAnchor.MiddleLeft) {
			transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x,transform.position.y,transform.position.z);
		}else if (me_position == TextAnchor.MiddleRight) {
			transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x,transform.position.y,transform.position.z);
		}else if (me_position == TextAnchor.MiddleCenter) {
			transform.position = new Vector3(0,transform.position.y,transform.position.z);
		}
	}
}
