/*
 * Destroys its own game object time seconds after Start.
 */
using UnityEngine;

public class timeToAutoDestruction : MonoBehaviour {
	
	public float time;

	void Start () {
		Destroy(gameObject, time);
	}
}
