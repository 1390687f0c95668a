/*
 * Runs the game scene's score, time and distance readouts and the end-of-run results panel. Start
 * picks the active control object from the stored input mode, records where the player starts, and
 * loads the stored bests. Each frame Update refreshes the on-screen text and, while the player
 * exists, takes the elapsed time and distance. Once the player object is gone it freezes the
 * results and starts ShowScore, which saves new bests and then starts IncreaseEffect to count the
 * final score up. IncreaseScore changes the static running score and spawns a short-lived floating
 * label.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class Manager : MonoBehaviour
{
	public Transform ADMob;
	public Transform touchMove;
	public Transform joystickMove;
	public GameObject player;
	public GameObject playerPrefab;
	public GameObject scoreObj;
	public GameObject scoreFinal;
	public GameObject scoreFinaltxt;
	public GameObject scoreCurrent;
	public GameObject newScore;
	public GameObject newIcon;
	public int timeLife;
	public GameObject timeLifeObj, timeLifeTxt;
	public int finalTime;
	public Vector3 CurrentPosition;
	public Vector3 StartPosition;
	public float distancia;
	public GameObject distanceTxt, distanceObj, distanciaResultObj, distanciaBestObj, timeResultObj, timeBestObj;
	public float maxScore;
	public GameObject playAgain;
	public TextMesh tf;
	public bool delayEffect = true;
	public int highscore;
	public int hightime;
	public int highdistance;
	/// <summary>
	/// Static, so every instance reads and writes the same running score.
	/// </summary>
	public static float currentScore;
	public GUISkin scoreBoardSkin;
	public bool firstTime = true;
	public int ufo1Score;
	public int ufo2Score;
	public int ufo3Score;
	public int alien2Score;
	public int alien3Score;
	public bool showScore;
	/// <summary>
	/// Gate so ShowScore is started only once, since Update would otherwise start it every frame.
	/// </summary>
	public bool canShow;
	public GameObject incrementScore;
	public GameObject decrementScore;
	public Transform localScore;
	
	public virtual void Start ()
	{
		var input = PlayerPrefs.GetString("input");
		
		if(input == "touch")
		{
			touchMove.gameObject.SetActive(true);
			joystickMove.gameObject.SetActive(false);
		}
		
		if(input == "joystick")
		{
			joystickMove.gameObject.SetActive(true);
			touchMove.gameObject.SetActive(false);
		}
		
		StartPosition = this.player.transform.position;
		print(StartPosition);
		canShow = true;
		currentScore = 0;
		showScore = false;
		highscore =  PlayerPrefs.GetInt("High Score");
		hightime = PlayerPrefs.GetInt("High Time");
		highdistance = PlayerPrefs.GetInt("High Distance");
	}
	
	public virtual void Update ()
	{
		var scoreText = (TextMesh) scoreObj.GetComponent(typeof(TextMesh));
		var timeLifeText = (TextMesh) timeLifeTxt.GetComponent(typeof(TextMesh));
		var distanceText = (TextMesh) distanceTxt.GetComponent(typeof(TextMesh));
		var highScoreText = (TextMesh) newScore.GetComponent(typeof(TextMesh));
		var distanciaResult = (TextMesh) distanciaResultObj.GetComponent(typeof(TextMesh));
		var distanciaBest = (TextMesh) distanciaBestObj.GetComponent(typeof(TextMesh));
		var timeResult = (TextMesh) timeResultObj.GetComponent(typeof(TextMesh));
		var timeBest = (TextMesh) timeBestObj.GetComponent(typeof(TextMesh));
		
		// The new-best icon appears as soon as the running score passes the stored best; highscore
		// is re-read from prefs, so it changes only after ShowScore has saved.
		if(currentScore > highscore)
		{
			highscore =  PlayerPrefs.GetInt("High Score");
			newIcon.gameObject.SetActive(true);
		}
		
		highScoreText.text = highscore.ToString();
		
		timeBest.text = hightime.ToString();
		distanciaBest.text = highdistance.ToString();
		
		timeLifeText.text = "Time: "+timeLife;
		distanceText.text = "Distance: "+UnityBuiltins.parseInt(distancia)+"m";
		tf = (TextMesh) scoreFinaltxt.GetComponent(typeof(TextMesh));
		
		//get score
		scoreText.text = "Score: "+currentScore;
		
		//final
		if(!this.player && !showScore)
		{
			finalTime = timeLife;
			
			// Each pass removes child 0, because the remaining children shift down after an
			// immediate destroy; indexing by i would skip every other child.
			var children  = transform.childCount;
            for(var i = 0; i < children; i++ )
            {
                DestroyImmediate(transform.GetChild(0).gameObject);
            }
			
			timeResult.text = string.Empty+UnityBuiltins.parseInt(finalTime) ;
			distanciaResult.text = string.Empty+UnityBuiltins.parseInt(distancia);
			showScore = true;
		}
		
		// Time and distance stop updating once the player is destroyed, which keeps the values
		// frozen for the results panel.
		if(this.player)
		{
			timeLife = (int) Time.timeSinceLevelLoad;
			getDistance();
		}
		
		//show score
		if(showScore && canShow)
			StartCoroutine(ShowScore());
		
		for(var i = 0; i < Input.touchCount; ++i){
			
			var touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
			var targetTouchPos = new Vector2(touchPoint.x,touchPoint.y);
			
			// A restart needs the touch to land on the play-again collider and to be in its Began
			// phase, so a held finger does not reload on every frame.
			if (playAgain.collider2D == Physics2D.OverlapPoint(targetTouchPos))
			if( Input.GetTouch(i).phase == TouchPhase.Began )
			{
				Application.LoadLevel(3);
			}
			
	        if(Input.GetKeyDown(KeyCode.Escape))
	        {
	        	Application.LoadLevel(1);
	        }
		}
	}
	
	 public virtual void getDistance(){
		
		if(this.player)
		{
			CurrentPosition = this.player.transform.position;
		
			// Straight-line distance from the start point, not path length: a player who returns
			// to the start reads close to 0 m.
			distancia = Vector3.Distance(StartPosition, CurrentPosition);
		}
        
    }
	
	public virtual IEnumerator ShowScore()
	{
		// canShow is cleared before the first yield, so the next frame's Update already sees false
		// and does not start a second copy.
		if(!showScore) yield break;
		
		canShow = false;
		yield return new WaitForSeconds(2);
		
		scoreCurrent.gameObject.SetActive(false);
		timeLifeObj.gameObject.SetActive(false);
		distanceObj.gameObject.SetActive(false);
		scoreFinal.gameObject.SetActive(true);
		
		// timeLife equals finalTime here, since timeLife stopped updating when the player was
		// destroyed.
		if(finalTime >= hightime)
			PlayerPrefs.SetInt("High Time", timeLife);
			
		if(distancia >= highdistance)
			PlayerPrefs.SetInt("High Distance", (int)distancia);
		
		// The firstTime branch also saves a tie with the stored best, but only once; the check
		// below saves only strict improvements.
		if(currentScore >= highscore && firstTime)
		{
			PlayerPrefs.SetInt("High Score", (int)currentScore);
			firstTime = false;
		}
		
		if(currentScore > highscore)
			PlayerPrefs.SetInt("High Score", (int)currentScore);
			
		hightime = PlayerPrefs.GetInt("High Time");
		highdistance = PlayerPrefs.GetInt("High Distance");
		
		var distanciaBest = (TextMesh) distanciaBestObj.GetComponent(typeof(TextMesh));
		var timeBest = (TextMesh) timeBestObj.GetComponent(typeof(TextMesh));
		
		timeBest.text = hightime.ToString();
		distanciaBest.text = highdistance.ToString();
		
		StartCoroutine(IncreaseEffect());
	}
	
	public virtual IEnumerator IncreaseEffect () {
	
		// delayEffect makes the count-up run once per scene, even if started again.
		if(!delayEffect) yield break;
		
		delayEffect = false;
		
		yield return new WaitForSeconds (2);
		
		if(currentScore > 0)
		{
			maxScore = currentScore;
			currentScore = 0;
			// The final score is shown in ten equal steps 0.1 s apart: 50 points gives 5, 10, 15
			// and so on up to 50.
			var multi = maxScore / 10;
			
			for(var i = 0; i < 10; i++)
			{
				yield return new WaitForSeconds(.1f);
				currentScore += multi;
				tf.text = UnityBuiltins.parseInt(currentScore).ToString();
			}
		}
	}
	
	public virtual void IncreaseScore(int points){
		
		
		
		
		if(points > 0)
		{
			// The floating label is placed slightly right of, above and in front of the score
			// anchor, and it is destroyed after one second.
			var go = (GameObject)Instantiate(incrementScore, new Vector3(localScore.transform.position.x + 2, localScore.transform.position.y + .3f, 
			localScore.transform.position.z - 1), Quaternion.identity);
			var e = go.transform.FindChild("EfIncrement");
			var txt = (TextMesh) e.GetComponent(typeof(TextMesh));
			
			txt.text = "+"+points.ToString();
			
			Destroy(go, 1);
		}
		
		if(points < 0)
		{
			var go = (GameObject)Instantiate(decrementScore, new Vector3(localScore.transform.position.x + 1, localScore.transform.position.y + .4f, 
			localScore.transform.position.z - 1), Quaternion.identity);
			var e = go.transform.FindChild("EfDecrement");
			var txt = (TextMesh) e.GetComponent(typeof(TextMesh));
			
			// The sign is written by hand, so -5 shows as "-5" and a zero-point call shows no
			// label at all.
			txt.text = "-"+(-points).ToString();
			Destroy(go, 1);
		}
		
	
		currentScore += points;
		maxScore = currentScore;
	}
}
