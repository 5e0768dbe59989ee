using UnityEngine;
/// <summary>
/// Both Unity callbacks are empty, so this component currently has no effect.
/// </summary>
public class CollisionDetection_invaders : MonoBehaviour{
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
