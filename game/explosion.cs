/*
 * Plays a random explosion clip and turns on the shake flag of the main camera's Animator.
 * DestroyObjectEvent turns the flag off and removes the explosion.
 */
using UnityEngine;

public class explosion : MonoBehaviour {

	public AudioClip[] explosionAudio;
	public  int rand;
	public float timeToDestruction;
	public GameObject cameraShake;
	public Animator anim;

	void Start () {
		rand = Random.Range(0, explosionAudio.Length);
		audio.PlayOneShot(explosionAudio[rand], 1);
		
		cameraShake = GameObject.FindGameObjectWithTag("MainCamera");
		anim = (Animator)cameraShake.GetComponent(typeof(Animator));
		anim.SetBool("shake", true);
	}
	
	void DestroyObjectEvent(){
		// The shake flag is shared, so the first explosion to finish stops the shake for any
		// others still playing.
		anim.SetBool("shake", false);
		Destroy(gameObject);
	}
}
