using UnityEngine;

public class Ufo : MonoBehaviour {

    private float speed;
    private bool moveLeft;
    public AudioClip ufoExplosion;

	// Use this for initialization
	void Start () {
        speed = 1f;
        // Saucers spawned left of centre fly right and those on the right fly left, crossing the
        // screen.
        if (this.transform.position.x < 0)
        {
            moveLeft = false;
        }
        else
        {
            moveLeft = true;
        }
    }
	
	// Update is called once per frame
	void Update () {

        RemoveOffScreen();

        if (moveLeft)
        {
            transform.position += Vector3.left * speed * Time.deltaTime;
        }
        else
        {
            transform.position += Vector3.right * speed * Time.deltaTime;
        }
	}

    void OnCollisionEnter2D(Collision2D obj)
    {
        if(obj.gameObject.tag == "lazer")
        {
            // The sound is played at this point, not on this object, which is destroyed right after.
            AudioSource.PlayClipAtPoint(ufoExplosion, transform.position, 1f);

            ScoreBoard.score += 100000;
            Destroy(gameObject);
        }

    }

    void RemoveOffScreen()
    {
        // 6 units either side removes saucers after they pass the visible area.
        if (transform.position.x < -6.0f)                      //Remove ufo from the game
        {
            Destroy(gameObject);
        }
        else if (transform.position.x > 6.0f)            //Remove ufo from the game
        {
            Destroy(gameObject);
        }
    }
}
