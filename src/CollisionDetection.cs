/*
 * Unity component whose Start and Update callbacks contain no statements.
 */
using UnityEngine;
public class CollisionDetection : MonoBehaviour
{
	void Start()
	{
	}
	void Update()
	{
	}
}
