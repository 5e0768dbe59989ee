/*
 * Shows the static score and removes one life icon each time the player's health falls to 20, 10
 * and 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoard : MonoBehaviour {

    private Text text;
    public static int score;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
    }

    void Awake()
    {
        // Reset in Awake, which runs before any Start, so a reloaded scene begins at zero.
        score = 0;
    }
    // Update is called once per frame
    void Update () {
        text.text = "SCORE:\n" + score + "";

        if (MovePlayer.playerHealth <= 20)
        {
            Destroy(GameObject.Find("SpaceshipLife3"));
        }
        if (MovePlayer.playerHealth <= 10)
        {
            Destroy(GameObject.Find("SpaceshipLife2"));
        }
        if (MovePlayer.playerHealth <= 0)
        {
            Destroy(GameObject.Find("SpaceshipLife1"));
        }
        
    }
    
}
