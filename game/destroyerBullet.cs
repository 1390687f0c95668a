/*
 * Removes any object tagged bullet or bulletEnemy that enters this trigger, but only while this
 * object carries the destroyerBullet tag.
 */
using UnityEngine;

public class destroyerBullet : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnTriggerEnter2D(Collider2D other){
		if(gameObject.tag == "destroyerBullet"){
			if(other.tag == "bullet"){
				Destroy(other.gameObject);
			}
			if(other.tag == "bulletEnemy"){
				Destroy(other.gameObject);
			}
		}	
	}
}
