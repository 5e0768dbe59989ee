/*
 * Drives one invader. A random number picked at start sets its speed, its first direction and its
 * shooting schedule, and it then slides sideways each frame. Hitting a named wall drops it a
 * little and reverses its direction. A player shot adds score, decrements the shared invader count
 * and destroys it. As the count falls to 20 and then 10, each invader speeds up once per
 * threshold.
 */
using UnityEngine;
using System;

public class Invader_ai : MonoBehaviour {

    private float speedOne = 1.5f;
    private float speedTwo = 2f;
    private float speedThree = 1f;

    private bool collision_rightwall;
    private bool collision_leftwall;
    private float speed;
    private int randomNumber;
    private bool diffOne;
    private bool diffTwo;

    public GameObject enemyLazer;
    public AudioClip lazerAudio;

    // Use this for initialization
	void Start () {
        speedOne = 1.5f;
        speedTwo = 2f;
        speedThree = 1f;

        diffOne = false;
        diffTwo = false;
        // Integer Range excludes the maximum, so values run from 0 to 49; 31-49 gives speed 1.5,
        // 11-29 gives 1, and 0-10 or exactly 30 fall through to speed 2.
        randomNumber = UnityEngine.Random.Range(0,50);

        if (randomNumber > 30)
        {
            speed = speedOne;
            InvokeRepeating("ShootLazer", UnityEngine.Random.Range(5f, 50f), UnityEngine.Random.Range(5f, 50f));
        }
        else if (randomNumber < 30 && randomNumber > 10)
        {
            speed = speedThree;
            InvokeRepeating("ShootLazer", UnityEngine.Random.Range(14f, 65f), UnityEngine.Random.Range(14f, 65f));
        }
        else
        {
            speed = speedTwo;
            InvokeRepeating("ShootLazer", UnityEngine.Random.Range(20f, 70f), UnityEngine.Random.Range(20f, 70f));

        }
        collision_leftwall = false;
        collision_rightwall = false;
	}
	
	// Update is called once per frame
	void Update () {
        CheckDifficulty();
        if (collision_leftwall)
        {
            transform.position += Vector3.right * speed * Time.deltaTime;
        }else if (collision_rightwall)
        {
            transform.position += Vector3.left * speed * Time.deltaTime;
        }
        else
        {
            // Until the first wall hit, the same number picks the direction: above 25 moves left,
            // otherwise right.
            if (randomNumber > 25)
            {
                transform.position += Vector3.left * speed * Time.deltaTime;
            }
            else
            {
                transform.position += Vector3.right * speed * Time.deltaTime;
            }
            
        }
    }

    void OnCollisionEnter2D(Collision2D obj)
    {
        if (obj.gameObject.name == "LeftWall")
        {
            // Drop distance scales with frame time; at 0.02 s per frame it is 0.4 units.
            transform.position += Vector3.down * 20 * Time.deltaTime;
            collision_rightwall = false;
            collision_leftwall = true;
        }
        else if(obj.gameObject.name == "RightWall")
        {
            transform.position += Vector3.down * 20 * Time.deltaTime;
            collision_leftwall = false;
            collision_rightwall = true;
        }
        else if (obj.gameObject.tag == "lazer")                                        //Collision with lazer
        {
            ScoreBoard.score += 10000;
            InvaderManager.numberInvaders--;
            Destroy(gameObject);
        }
    }

        void ShootLazer()
    {
        GetComponent<AudioSource>().PlayOneShot(lazerAudio, 0.7f);
        Instantiate(enemyLazer, transform.position, transform.rotation);
    }

    void CheckDifficulty()
    {
        // The else-if lets only one step apply per frame, so a count already at 10 or below adds
        // both steps on consecutive frames.
        if(InvaderManager.numberInvaders <= 20 && !diffOne)
        {
            diffOne = true;
            speed += 1;
        }else if(InvaderManager.numberInvaders <= 10 && !diffTwo)
        {
            diffTwo = true;
            speed += 1;
        }
    }
}
