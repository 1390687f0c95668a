/*
 * Slides the object left each frame and destroys it when it touches a destroyObject-tagged
 * collider.
 */
using UnityEngine;

public class moveObjectGround : MonoBehaviour {
	
	public float speed;
	
	void Start () {
		// This replaces any speed set in the Inspector.
		speed = 0.046f;
	}

	void Update(){
		transform.Translate(new Vector2(-speed, 0));
	}
	

	
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag == "destroyObject")
			Destroy(gameObject);
	}
}
