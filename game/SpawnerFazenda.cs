/*
 * Runs the same spawn loop as SpawnerEnemy without the score-based speedup. It picks a random
 * prefab and places it with a random Y rotation, at a random height, or at this position. It then
 * schedules the next call with Invoke after a random delay.
 */
using UnityEngine;
using System.Collections;

public class SpawnerFazenda : MonoBehaviour 
{
	//Campos, intancia objetos principais do código.
	public GameObject[] obj;
	public float spawnMin;
	public float spawnMax;
	public bool isRandomBoolean;
	public bool isRotate;
	public bool randomPosition;
	public float minRotate;
	public float maxRotate;
	public float maxPositionY;
	public float minPositionY;
	public float waitTime;
	public bool isTime;
	
	//Aguarda X tempo de espera para iniciar a classe.
	IEnumerator Start()
	{
		if(isTime)
		{
			yield return new WaitForSeconds(waitTime);
		}
		Spawn();
	}
	
	void Update() 
	{
		
	}
	
	//Realiza efeito na tela.
	public void Spawn ()
	{
		// With an empty obj array nothing spawns and Spawn is not scheduled again, so the loop
		// ends after the first call.
		if(obj.Length > 0)
		{
			if(isRandomBoolean)
			{
				if(Random.Range(0,2) == 1)
				{
					isRotate = true;
				}
				else
				{
					isRotate = false;
				}
			}
				
			if(isRotate)
			{
				Instantiate(obj[Random.Range(0,obj.Length)], transform.position, Quaternion.Euler(0, Random.Range(minRotate, maxRotate),0));
			}
			else
			{ 
				
				// Only x and z come from this object; y is drawn between minPositionY and
				// maxPositionY.
				if(randomPosition)
				{
					Instantiate(obj[Random.Range(0,obj.Length)], new Vector3(transform.position.x, Random.Range (minPositionY, maxPositionY), transform.position.z), Quaternion.identity);
				}
				else
				{
					Instantiate(obj[Random.Range(0,obj.Length)], transform.position, Quaternion.identity);
				}		
			}
			
			Invoke("Spawn", Random.Range (spawnMin, spawnMax));
		}
	}
	
	
}
