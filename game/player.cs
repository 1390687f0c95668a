using UnityEngine;

/// <summary>
/// Empty behaviour; it adds nothing but the component itself.
/// </summary>
public class player : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
