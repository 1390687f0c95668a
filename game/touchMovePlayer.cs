using UnityEngine;

[System.Serializable]
public class touchMovePlayer : MonoBehaviour {	
	
	
	public Vector2 touch_pos, object_pos;
	
	public Transform target;
	
	public GameObject prefabPlayer;
	
	public Transform localRespaw;
	
	public float angle;
	
	public GUIText debugText;
	
	public float speed;

	public Vector2 localTarget;
	
	public float anglePlayer;
	
	public float screenEnable;
	
	public int touchAt;
	
	public int i;

	public int debug;
	
	// Use this for initialization
	void Start () {
		// Width is halved as an integer before scaling. For example, 1280 gives 640*0.7 = 448 px,
		// and touches at or left of that are ignored.
		screenEnable = Screen.width/2*0.7f;
		touchAt = 0;
		i = 0;
		debug = 0;
	}
	
	// Update is called once per frame
	void Update () {	
	
		// Destroy takes effect after this frame, so the rest of Update still runs, which is why
		// target is checked again below.
		if (target == null) Destroy(gameObject);
		
		if (Input.touches.Length > 0){
			
			
			
			for (int i = 0; i < Input.touchCount; i++){
				
				if (Input.GetTouch(i).position.x <= screenEnable) continue; //não pegar os toques que estão no joystick
			
			
				if (target){ //caso a minha não exista mais eu não faço nada
				
					// Gravity only toggles between 0.05 and 0, and any other scale set elsewhere
					// is left untouched.
					if (target.rigidbody2D.gravityScale == 0.05f) target.rigidbody2D.gravityScale = 0f; //para fazer com que mesmo no ar ela gire normalmente
							
					if (Input.GetTouch(i).phase == TouchPhase.Stationary) moveTarget(i); //faz aparecer ou rodar a mina ai um dedo ou mais tiver la parado.
						
					if (Input.GetTouch(i).phase == TouchPhase.Moved) moveTarget(i); //funcao para mover a mina durante todo o tempo que um dedo esta tocando.
					
					if (Input.GetTouch(i).phase == TouchPhase.Ended && target.rigidbody2D.gravityScale == 0) target.rigidbody2D.gravityScale = 0.05f; //congelar mina se no ar ao soltar o dedo.
				}
			}
		}
		else {
			
			if (target == null) return;
				if (target.rigidbody2D.gravityScale == 0) target.rigidbody2D.gravityScale = 0.05f;
		
			returnAngle();
		}
	}
	
	public void moveTarget(int i){
		
		touch_pos = Input.GetTouch(i).position;
		
		object_pos = Camera.main.WorldToScreenPoint(target.position); //pega a posicao da mina na tela
		
		touch_pos.x = (touch_pos.x - object_pos.x);	//processo legal para pegar o angulo 
		touch_pos.y = (touch_pos.y - object_pos.y);	//vai pegar a posicao do toque na tela e subtrari o x e o y da mina OU SEJA
		
		// Atan2 gives -180 to 180 degrees from the screen x axis. For example, a touch 100 px
		// right and 100 px above the piece gives 45.
		angle = Mathf.Atan2(touch_pos.y, touch_pos.x)*Mathf.Rad2Deg;//calcula o angulo e faz a conversao
		
		target.transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		
		// Within ±3 degrees the piece does not move. Translate uses local space, so it moves along
		// the already rotated y axis.
		if (angle < -3){  //eu peguei um limite 
			target.transform.Translate(0,-2*Time.deltaTime*speed,0); //eu faço ela mover em direcao ao toque
		}else if (angle > 3)
			target.transform.Translate(0,2*Time.deltaTime*speed,0); //eu faço ela mover em direcao ao toque
	}
	
	public void returnAngle(){
		
		Quaternion rotation;
		
		if (target.transform.rotation.z > 1) {
			rotation = target.transform.rotation;
			rotation.z = 0;
			target.transform.rotation = rotation;
		}
		
		if (target.transform.rotation.z < 1) {
			rotation = target.transform.rotation;
			rotation.z = 0;
			target.transform.rotation = rotation;
		}

	}
}
