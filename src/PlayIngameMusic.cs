using UnityEngine;

public class PlayIngameMusic : MonoBehaviour {

    private AudioSource music;
    private static PlayIngameMusic instance = null;

    // Use this for initialization
    void Start () {
        // Only the first instance survives reloads; later copies from the reloaded scene destroy
        // themselves so music keeps playing.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }else if(instance != this)
        {
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
