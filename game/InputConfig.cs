/*
 * Lets the player switch between two stored control modes, touch and joystick, by clicking this
 * sprite. Start resets the stored mode to touch, Update copies it into the field, and each click
 * flips it and swaps the sprite.
 */
using UnityEngine;

[System.Serializable]
public class InputConfig : MonoBehaviour
{
	public Sprite spriteOn;
	public Sprite spriteOff;
	
	public string input;
	
	public virtual void Start ()
	{
		PlayerPrefs.SetString("input", "touch");
	}
	
	public virtual void Update ()
	{
		input = PlayerPrefs.GetString("input");
	}
	
	public virtual void OnMouseDown ()
	{
		// Both checks test the field copied in Update, not the freshly written value, so each
		// click runs only one branch.
		if(input == "joystick")
		{
			PlayerPrefs.SetString("input", "touch");
			((SpriteRenderer) gameObject.GetComponent(typeof(SpriteRenderer))).sprite = spriteOn;
			Debug.Log(PlayerPrefs.GetString("input"));
		}
		
		if(input == "touch")
		{
			PlayerPrefs.SetString("input", "joystick");
			((SpriteRenderer) gameObject.GetComponent(typeof(SpriteRenderer))).sprite = spriteOff;
			Debug.Log(PlayerPrefs.GetString("input"));
		}
	}
}
