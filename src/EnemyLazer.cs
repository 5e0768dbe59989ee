/*
 * Moves an enemy shot down, removing it below y -4.5 or when it hits the Player-tagged object,
 * which then loses 10 health.
 */
using UnityEngine;

public class EnemyLazer : MonoBehaviour {

    private float speed;

    // Use this for initialization
    void Start () {
        speed = 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
        transform.position += Vector3.down * speed * Time.deltaTime;
        if(transform.position.y < -4.5f)
        {
            Destroy(gameObject);
        }
	}

    void OnCollisionEnter2D(Collision2D obj)
    {
        if(obj.gameObject.tag == "Player")
        {
            // Health starts at 30, so three hits reach zero.
            MovePlayer.playerHealth -= 10;
            Destroy(gameObject);
        }
    }
}
