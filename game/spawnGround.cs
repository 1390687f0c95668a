using UnityEngine;

public class spawnGround : MonoBehaviour {
	
	public GameObject obj;
	public GameObject[] objs;
	public int rand;

	// Use this for initialization
	void Start () {
	rand = 0;
	}
	
	// Update is called once per frame
	void Update () {
	// Searches the scene every frame.
	objs = GameObject.FindGameObjectsWithTag("floor");
		// Keeps fewer than 3 floor pieces; the Z offset alternates between 1 and 0 on each new
		// piece.
		if (objs.Length < 3) //Problemas no Carregamento pequenas falhas no eixo Z 
		if(rand == 0){
			Instantiate (obj, new Vector3 (transform.position.x , transform.position.y, transform.position.z + 1) , Quaternion.identity);
			rand = 1;
		}else{
			Instantiate (obj, new Vector3 (transform.position.x , transform.position.y, transform.position.z) , Quaternion.identity);
			rand = 0;
		}
	}
}
