/*
 * Runs a timed load screen that plays a flight sequence and then loads level 3. Start sets audio
 * pausing and starts checkTouch, which allows skipping after one second, then waits eight seconds
 * and calls LoadALevel. Update starts the flight sequence once the chicken object is gone, and a
 * touch after the skip delay starts the load early. canFly2 makes StartChickenFly spawn only once.
 */
using UnityEngine;
using System.Collections;

public class loadScreen : MonoBehaviour
{
	 static public bool  loading_on ;
	 public  GameObject  chicken ;
	 public  GameObject  chickenFly ;
	 public  Transform  localChickenStartFly ;
	 public  GameObject  ufo ;
	 public  GameObject  boss ;
	 public  bool  canFly ;
	 public  bool  canFly2 = true;
	 public  bool  canSkip ;
	 public  AudioClip  audioMu ;
	 private AsyncOperation async  ;
	
	public virtual IEnumerator Start ()
	{
		if (!Configuration.isAudio)
		{
			AudioListener.pause = true;
		}
		else
		{
			AudioListener.pause = false;
		}
		StartCoroutine(checkTouch());
		yield return new WaitForSeconds(8);
		LoadALevel(3);
		Debug.Log("Loading complete");
	}
	
	public virtual AsyncOperation LoadALevel (int levelIndex)
	{
		// The check always reads level 3's progress, whatever levelIndex is passed; a value of 1
		// means fully streamed.
		if (Application.GetStreamProgressForLevel(3) == 1)
		{
			guiText.text = "Level carregado!";
		}
		async = Application.LoadLevelAsync(levelIndex);
		return async;
	}
	
	public virtual void Update ()
	{
		// A destroyed or unassigned chicken tests false, which arms the flight sequence.
		if (!chicken)
		{
			canFly = true;
		}
		if (canFly && canFly2)
		{
			StartChickenFly();
		}
		// A touch starts the load once; later frames with the finger down start no other.
		if (Input.touchCount > 0 && canSkip)
		{
			canSkip = false;
			LoadALevel(3);
		}
	}

	public virtual IEnumerator checkTouch ()
	{
		// Touches in the first second are ignored.
		yield return new WaitForSeconds(1);
		canSkip = true;
	}
	
	public virtual void StartChickenFly ()
	{
		// This is cleared before spawning so later frames in Update do not spawn another set.
		canFly2 = false;
		Instantiate(chickenFly, localChickenStartFly.position, Quaternion.identity);
		// Each spawn is offset from the start point; the boss goes 6 right and 5 up, followed by
		// five ufos.
		Instantiate(boss, new Vector2(localChickenStartFly.position.x + 6, localChickenStartFly.position.y + 5), Quaternion.identity);
		Instantiate(ufo, new Vector2(localChickenStartFly.position.x + 3, localChickenStartFly.position.y + 3), Quaternion.identity);
		Instantiate(ufo, new Vector2(localChickenStartFly.position.x - 2, localChickenStartFly.position.y + 4), Quaternion.identity);
		Instantiate(ufo, new Vector2(localChickenStartFly.position.x - 3, localChickenStartFly.position.y + 6), Quaternion.identity);
		Instantiate(ufo, new Vector2(localChickenStartFly.position.x + 8, localChickenStartFly.position.y + 2), Quaternion.identity);
		Instantiate(ufo, new Vector2(localChickenStartFly.position.x + 4, localChickenStartFly.position.y + 1), Quaternion.identity);
	}
}
