using UnityEngine;
using System.Collections;

[System.Serializable]
public class Respawner : MonoBehaviour {
	public Transform[] objectsPrefab;
	public float respawDelay;
	private bool canRespaw;
	public float rand;

	public virtual void Start () {

	}

	public Respawner ()
    {
		respawDelay = 0.5f;
		canRespaw = true;
	}

	// Update is called once per frame
	public virtual void Update () {
		// Starts a coroutine every frame, but while a spawn cycle is waiting, canRespaw is false
		// and these extra calls end at once.
		StartCoroutine(InstantiatePrefab());
	}

	public virtual IEnumerator InstantiatePrefab () {
		if (!canRespaw) {
			yield break;
		} 
		Instantiate (objectsPrefab [0], transform.position, Quaternion.identity);
		// Cleared before the first yield, so it is already false when the next frame's call checks
		// it.
		canRespaw = false;
		// The total gap between spawns is rand plus respawDelay, for example 3 + 0.5 = 3.5
		// seconds.
		yield return new WaitForSeconds (rand);
		yield return new WaitForSeconds (respawDelay);
		canRespaw = true;
		// The integer overload gives a whole number from 0 to 4 for the next cycle; the first
		// cycle uses rand's starting value.
		rand = Random.Range (0, 5);
	}
}
