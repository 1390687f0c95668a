using UnityEngine;

public class parallax : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Stops scrolling once no object tagged Player exists.
		if(GameObject.FindGameObjectWithTag("Player"))
			transform.Translate(speed * PlayerController.velocity * Time.deltaTime, 0, 0); 

		
		
	}
}
