using UnityEngine;

public class cloud_animation : MonoBehaviour
{
	public float speed;
	public int posX;
	public int posY;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Translate (-speed * Time.deltaTime ,0,0);
	}
		
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("ok");
		// Matches by object name, so renaming the trigger object stops the cloud from wrapping
		// around.
		if(other.name == "end_respaw")
		{
			
			// Int Range excludes the max, so X is 15 to 17 and Y is 0 to 4.
			posX = Random.Range(15 , 18);
			
			posY = Random.Range(0 ,5);
			
			transform.position = new Vector2(posX,posY);
		}
	
	}
}
