/*
 * Moves the player's shot up at 6 units per second, removing it above y 4.5 or when it hits an
 * invader or UFO, and decrements the shared ammo counter either way.
 */
using UnityEngine;

public class Lazer : MonoBehaviour  {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        transform.position += Vector3.up * 6f * Time.deltaTime;
        if(transform.position.y > 4.5f)
        {
            MovePlayer.ammo--;
            Destroy(gameObject);
        }
	}

    void OnCollisionEnter2D(Collision2D collider)
    {
        if(collider.gameObject.tag == "invaders" || collider.gameObject.tag == "ufo")
        {
            MovePlayer.ammo--;
            Destroy(gameObject);
        }
    }
}
