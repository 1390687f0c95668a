/*
 * Moves the player forward each frame and destroys it on harmful contacts. Pickups set static
 * power flags that other scripts can read. Each timed power-up runs as a trigger coroutine. A
 * per-power pickup counter ensures that only the expiry of the last pickup turns the power off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerController : MonoBehaviour
{
	public Transform chickenExplosion;
	public Vector3 playerPosition;
	public float speed;
	/// <summary>
	/// Static fields keep their values across scene loads, so Start clears the two power flags.
	/// </summary>
	public static bool milhoPower, fuelPower, slow;
	public GameObject TimeObject;
	public static bool TimeBullet;
	public AudioClip audioPowerUp, audioSpeedUp;
	public static float velocity;
	int milhoPickups, fuelPickups;
	
	public virtual void Start ()
	{
		milhoPower = false;
		fuelPower = false;
		speed = 2;
		transform.FindChild("trail").particleSystem.startSize = 1;
	}
	
	public virtual void Update ()
	{
		// A fuel boost doubles the forward speed from 2 to 4 units per second.
		if(fuelPower)
			speed = 4;
		else
			speed = 2;
		
		// Forward motion moves the transform along its local x axis directly; velocity reports
		// only the rigidbody's motion.
		transform.Translate(speed * Time.deltaTime, 0, 0);
		
		velocity = this.rigidbody2D.velocity.magnitude;
	}
	
	public virtual void OnCollisionEnter2D (Collision2D coll){
		
		if(coll.gameObject.tag == "object")
			destroyGameObject();
		
		if(coll.gameObject.tag == "floor")
			destroyGameObject();
		
		if(coll.gameObject.tag == "enemy")
		{
			destroyGameObject();
		}
		if(coll.gameObject.tag == "bulletEnemy")
		{
			Destroy(coll.gameObject);
			destroyGameObject();
		}
	}
	
	public virtual IEnumerator OnTriggerEnter2D (Collider2D col) {
		
		if(col.gameObject.tag == "enemy")
		{
			destroyGameObject();
			Destroy(col.gameObject);
		}
		
	//DESTROI O OBJETO
		if(col.gameObject.tag == "object")
			destroyGameObject();
		
	
	//PODER DA MILHO
		if(col.gameObject.tag == "powerUp")
		{
			milhoPower = true;
			milhoPickups++;
			col.gameObject.tag = null;
			audio.PlayOneShot(audioPowerUp, 1f);
			Destroy(col.gameObject);
			// Milho power lasts 15 seconds from the last pickup unless the player dies first.
			yield return new WaitForSeconds(15);
			// With pickups at 0 s and 5 s, the count goes from 2 to 1 at 15 s and leaves the power
			// on; it reaches 0 at 20 s and turns the power off.
			if (--milhoPickups > 0)
				yield break;
			milhoPower = false;
		}
		
	//PODER DO COMBUSTIVEL
		if(col.gameObject.tag == "speedUp")
		{
			fuelPower = true;
			fuelPickups++;
			col.gameObject.tag = null;
			transform.FindChild("trail").particleSystem.startSize = 1;
			transform.FindChild("trail").particleSystem.emissionRate = 15;
			transform.FindChild("trail").particleSystem.startColor = Color.red;
			audio.PlayOneShot(audioSpeedUp, 1f);
			
			Destroy(col.gameObject);
			
			// The speed boost lasts 10 seconds from the last pickup, after which the trail and speed
			// return to normal.
			yield return new WaitForSeconds(10);
			if (--fuelPickups > 0)
				yield break;
			
			fuelPower = false;
			transform.FindChild("trail").particleSystem.startSize = 1;
			transform.FindChild("trail").particleSystem.emissionRate = 9;
			transform.FindChild("trail").particleSystem.startColor = Color.white;
		}
		
	//PODER DO RELOGIO
		if(col.gameObject.tag == "slow")
		{
			Destroy(col.gameObject);
			// Destroy takes effect at the end of the frame, so the object can still be retagged
			// after the call.
			col.gameObject.tag = null;
			TimeBullet = true;
			audio.PlayOneShot(audioPowerUp, 1f);
		}
	}
	
	public virtual void destroyGameObject ()
	{
		Instantiate(chickenExplosion, transform.position, Quaternion.identity);
		// Once the player is gone, Manager sees its reference as null and moves to the results
		// panel.
		Destroy(this.gameObject);
	}
}
