/*
 * Shows a slow-motion control that arms when PlayerController.TimeBullet is set. A touch that
 * begins on this object's own collider consumes that flag and activeSlow slows the game. Update
 * puts time scale back to 1 when the animator is not enabled or the player is gone, unless
 * Pause.isPaused is set.
 */
using UnityEngine;

public class timeBullet : MonoBehaviour
{
	 public  Sprite  bulletOn ;
	 public  Sprite  bulletOff ;
	 public  Animator  anim ;
	 public  GameObject  Player ;
	 public  GameObject  cam ;
	
	public virtual void Start ()
	{
		anim = GetComponent(typeof(Animator)) as Animator;
		anim.SetBool("isEnable", false);
		anim.SetBool("Active", false);
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	public virtual void Update ()
	{
		if (!anim.GetBool("isEnable") && !Pause.isPaused)
		{
			Time.timeScale = 1;
		}
		if (!Player && !Pause.isPaused)
		{
			anim.SetBool("isEnable", false);
			Time.timeScale = 1;
		}
		if (PlayerController.TimeBullet)
		{
			print("CHANGE");
			anim.SetBool("isEnable", true);
		}
		if (Input.touches.Length > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Vector3 touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
				Vector2 touchPos = new Vector2(touchPoint.x, touchPoint.y);
				// OverlapPoint returns the collider at the touch point, so only touches on this
				// object pass.
				if (collider2D == Physics2D.OverlapPoint(touchPos))
				{
					// Only the Began phase counts, so a held finger does not trigger again.
					if (Input.GetTouch(i).phase == TouchPhase.Began && PlayerController.TimeBullet)
					{
						PlayerController.TimeBullet = false;
						activeSlow();
					}
				}
			}
		}
	}

	public virtual void activeSlow ()
	{
		anim.SetBool("Active", true);
		Debug.Log("slooooow mooooo!");
		cam.audio.pitch = 0.6f;
		// 0.3 makes game time run at 30% of real time.
		Time.timeScale = 0.3f;
	}
	
	/// <summary>
	/// Clears both animator flags and returns pitch and time scale to 1.
	/// </summary>
	public virtual void desativeSlow ()
	{
		anim.SetBool("isEnable", false);
		anim.SetBool("Active", false);
		Debug.Log("Cannot enter slow mo yet!");
		cam.audio.pitch = 1;
		Time.timeScale = 1;
	}
}
