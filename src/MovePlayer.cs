/*
 * Moves the ship with the arrow keys and fires shots with Space, at most one per 0.33 seconds. It
 * also holds the static health and ammo counters that other scripts read and change.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour {

    private float speed;
    public static int ammo;
    public GameObject lazer;
    public static int playerHealth;
    public AudioClip lazerAudio;
    private AudioSource shipAudio;
    private float timeBetweenShots;
    private float timestamp;

    // Use this for initialization
    void Start () {
        shipAudio = GetComponent<AudioSource>();
        speed = 5f;
        playerHealth = 30;
        timeBetweenShots = .33f;
        ammo = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey("left"))
        {
            transform.position += Vector3.left * speed * Time.deltaTime;
        }else if (Input.GetKey("right"))
        {
            transform.position += Vector3.right * speed * Time.deltaTime;
        }else if (Time.time >= timestamp && Input.GetKeyDown(KeyCode.Space))
        {
            shipAudio.PlayOneShot(lazerAudio, .7f);
            Instantiate(lazer, transform.position, transform.rotation); 
            timestamp = Time.time + timeBetweenShots;
        }
    }

    void FixedUpdate()
    {
    }

    void OnCollisionEnter2D(Collision2D obj)
    {
        if(obj.gameObject.tag == "invaders")               //Collision between invader
        {
            // Takes all 30 starting health at once.
            playerHealth -= 30;
            Destroy(obj.gameObject);
            Destroy(gameObject);
        }
    }
}
