/*
 * Fires eggs when the player touches this object. A tap drops one egg. Holding for over a second
 * while PlayerController.milhoPower is set fires a burst of one egg per clone slot and briefly
 * speeds up the player. The canFire flag, shared by both coroutines, sets a cooldown after each
 * shot or burst, and the sprite is tinted yellow while the power is on.
 */
using UnityEngine;
using System.Collections;

public class eggFire : MonoBehaviour {

	public GameObject eggPrefab;
	public Transform eggStartDown; // armazena iformações como posição x,y e z.
	public Transform Player;
	public float fireDelay = 0.5f;
	private int fireSpecial;
	public GameObject[] clone;
	public GUIText debugText;
	private bool canFire = true;

	public float touchTime;

	void Start() {
			fireSpecial = 0;
	}
		// Update is called once per frame
		void Update () 
		{
		if (PlayerController.milhoPower == true){
			SpriteRenderer ego = (SpriteRenderer) gameObject.GetComponent(typeof(SpriteRenderer));
			ego.color = new Color(1f, 0.92f, 0.016f, 1.0f);
		}else{
			SpriteRenderer ego = (SpriteRenderer) gameObject.GetComponent(typeof(SpriteRenderer));
			ego.color = new Color(1f, 1f, 1f, 1.0f);
		}


		if(Input.touches.Length > 0) {
			for(int i = 0; i < Input.touchCount; ++i) {
				Vector3 realCoord = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
				Vector2 touchPos = new Vector2(realCoord.x, realCoord.y);
				// Only touches whose world point lands on this object's 2D collider count.
				if(collider2D == Physics2D.OverlapPoint(touchPos)) {
					if(Input.GetTouch(i).phase == TouchPhase.Began){
						StartCoroutine(FireOneShot());
						touchTime = Time.time;
					}
					if(Input.GetTouch(i).phase == TouchPhase.Stationary){
						// touchTime is set on Began, so this needs the finger held still for more
						// than one second.
						if(Time.time - touchTime > 1){
							// fireSpecial stops the burst from restarting on every stationary
							// frame; the coroutine sets it back to 0 when the burst is done.
							if(canFire == true && PlayerController.milhoPower == true &&  fireSpecial < 1){
								fireSpecial++;
								StartCoroutine(FireSpecialShot());
							}
						}	
					}
					if(Input.GetTouch(i).phase == TouchPhase.Ended){
						// The time scale goes back to 1 only when it is exactly 0.7.
						if(Time.timeScale == 0.7f){
							Time.timeScale = 1;
						}
					}
				}
			}
		}
	}

	//Atirar uma arma de fogo
	IEnumerator FireOneShot(){
		if (canFire == false)
			yield break;			//para não realizar as commandos a baixo
		if (!eggStartDown)
			yield break;
		Instantiate (eggPrefab, eggStartDown.transform.position, Quaternion.identity);
		// The cooldown is 0.8 seconds plus fireDelay, so 1.3 seconds with the default 0.5.
		canFire = false;
		yield return new WaitForSeconds(0.8f);
		yield return new WaitForSeconds (fireDelay); //inserir um manipulador de tempo entre tiros.
		canFire = true;		
		
		
	}

	IEnumerator FireSpecialShot(){
		if (canFire == false)
			yield break;			//para não realizar as commandos a baixo
		if (!eggStartDown)
			yield break;



		var PlayerMove = (PlayerController)Player.GetComponent(typeof(PlayerController));

		PlayerMove.speed = PlayerMove.speed * 5;

		int i;
		// Each egg is followed by a 0.1 second wait, so four clone slots take 0.4 seconds; canFire
		// stays true during the burst.
		for(i = 0 ; i < clone.Length; i++){
			clone[i] = (GameObject)Instantiate (eggPrefab, eggStartDown.transform.position, Quaternion.identity);
			yield return new WaitForSeconds(0.1f);
		}

		i = 0;
		canFire = false;
		// Speed is set to a fixed 2, not back to the value it had before the fivefold increase.
		PlayerMove.speed = 2;
		yield return new WaitForSeconds(1);
		fireSpecial = 0;
		canFire = true;
		
	}
}
