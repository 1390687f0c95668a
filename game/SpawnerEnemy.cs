/*
 * Spawns a random prefab from obj at this object's position, then calls itself again after a
 * random delay, so spawning never stops. Each call may pick rotation at random, and the delay
 * range shrinks once at each score threshold, so enemies come faster as the score climbs.
 */
using UnityEngine;
using System.Collections;

public class SpawnerEnemy : MonoBehaviour 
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
	public bool level2 = false;
	public bool level3 = false;
	public bool level4 = false;
	
	//Aguarda X tempo de espera para iniciar a classe.
	IEnumerator Start()
	{
		// With isTime set, the first spawn waits waitTime seconds; otherwise it happens on the
		// first frame.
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
		if(obj.Length > 0)
		{
			if(isRandomBoolean)
			{
				// Integer Random.Range leaves out its maximum, so this is a 50/50 choice between 0
				// and 1.
				if(Random.Range(0,2) == 1)
				{
					isRotate = true;
				}
				else
				{
					isRotate = false;
				}
			}
			
			// Each threshold applies only once, guarded by its flag. Example: spawnMin 2 and
			// spawnMax 3 become about 1.54 and 2.73 after 500 points. A score that passes several
			// thresholds between two spawns applies them all in one call.
			if(Manager.currentScore > 500 && level2 == false)
			{
				spawnMin = spawnMin/1.3f;
				spawnMax = spawnMax/1.1f;
				level2 = true;
			}
			
			if(Manager.currentScore > 1000 && level3 == false)
			{
				spawnMin = spawnMin/1.3f;
				spawnMax = spawnMax/1.1f;
				level3 = true;
			}
			
			if(Manager.currentScore >1500 && level4 == false)
			{
				spawnMin = spawnMin/1.3f;
				spawnMax = spawnMax/1.1f;
				level4 = true;
			}		
		}
		
		// Rotation wins; randomPosition only matters when isRotate is false.
		if(isRotate)
		{
			Instantiate(obj[Random.Range(0,obj.Length)], transform.position, Quaternion.Euler(0, Random.Range(minRotate, maxRotate),0));
		}
		else
		{ 
			
			if(randomPosition)
			{
				Instantiate(obj[Random.Range(0,obj.Length)], new Vector3(transform.position.x, Random.Range (minPositionY, maxPositionY), transform.position.z), Quaternion.identity);
			}
			else
			{
				Instantiate(obj[Random.Range(0,obj.Length)], transform.position, Quaternion.identity);
			}		
		}
		
		// The float range includes both ends.
		Invoke("Spawn", Random.Range (spawnMin, spawnMax));
	}
	
	
}
