using UnityEngine;

public class lazer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Moves six units per second upward, independent of frame rate.
		transform.position += Vector3.up * 6 * Time.deltaTime;

	}

	void OnCollisionEnter2D ( Collision2D collider){
		// Only invaders-tagged objects end the shot; other hits leave it flying.
		if (collider.gameObject.tag == "invaders") {
			Destroy(this.gameObject);
		}
	}
}
