/*
 * Ends a round by polling two static counters each frame: the invader count and the player's
 * health. Either outcome shows a message on this object's Text. EndGame then waits five seconds,
 * destroys the named scene objects and reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class InvaderManager : MonoBehaviour {

    public static int numberInvaders;

    private Text text;
    private bool ending;

	// Use this for initialization
	void Start () {
        // Victory needs 55 kills, since each invader hit decrements this once.
        numberInvaders = 55;
        text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Victory is checked first, so it wins if both conditions hold in the same frame.
        if (numberInvaders <= 0)
        {
            // This branch runs every frame while the condition holds; ending keeps EndGame to one start.
            if (!ending) StartCoroutine(EndGame());
            text.text = "VICTORY!";
        }
        else if (MovePlayer.playerHealth <= 0)
        {
            if (!ending) StartCoroutine(EndGame());
            text.text = "GAME OVER!";
        }
    }

	IEnumerator EndGame()
	{
		ending = true;
		yield return new WaitForSeconds(5);
		
		Destroy(GameObject.Find("UFO_Manager"));
		Destroy(GameObject.Find("Spaceship"));
		Destroy(GameObject.Find("UIHubCanvas"));
		Destroy(GameObject.Find("CollectionOfinvaders_1"));
		Destroy(GameObject.Find("CollectionOfinvaders_2"));
		Destroy(GameObject.Find("CollectionOfinvaders_3"));
		Destroy(GameObject.Find("CollectionOfinvaders_4"));
		Destroy(GameObject.Find("CollectionOfinvaders_5"));
		
		Scene scene = SceneManager.GetActiveScene();
		SceneManager.LoadScene(scene.name);

	}
}
