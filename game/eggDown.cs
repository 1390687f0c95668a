/*
 * Moves an egg left each frame while its falling sound plays. Hitting the floor spawns an
 * explosion and a hole and removes the egg; otherwise it is destroyed after three seconds.
 */
using UnityEngine;

public class eggDown : MonoBehaviour {

	public GameObject explosion;
	public GameObject explosionHole;
	public float speed;
	public AudioClip fallingEgg;

	void Start () 
	{
		audio.PlayOneShot(fallingEgg, 1);
		Destroy(gameObject, 3);
	}

	public void OnExplode(){
		Instantiate(this.explosion, new Vector2(transform.position.x, transform.position.y + 1), Quaternion.identity);
		// The explosion sits one unit above the impact point and the hole 0.425 below it.
		Instantiate(explosionHole, new Vector2(transform.position.x, transform.position.y - 0.425f), Quaternion.identity);
	}

	// Update is called once per frame
	void Update () {
		// The move is speed per frame, not scaled by Time.deltaTime.
		transform.Translate(new Vector2(-speed, 0));
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "floor")
		{
			audio.Stop();
			OnExplode();
			Destroy(gameObject);
		}
	}
}
