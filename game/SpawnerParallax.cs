/*
 * Spawns a random prefab from obj at this object's position on a repeating random timer, with a
 * random Y rotation when isRotate is set. It has no option for vertical position.
 */
using UnityEngine;
using System.Collections;

public class SpawnerParallax : MonoBehaviour 
{
	//Campos, intancia objetos principais do código.
	public GameObject[] obj;
	public float spawnMin;
	public float spawnMax;
	public bool isRandomBoolean;
	public bool isRotate;
	public float minRotate;
	public float maxRotate;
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

			// When isRandomBoolean is set, the value chosen just above decides which branch runs.
			if(!isRotate)
			{
				Instantiate(obj[Random.Range(0,obj.Length)], transform.position, Quaternion.identity);
			}
			else
			{ 
				Instantiate(obj[Random.Range(0,obj.Length)], transform.position, Quaternion.Euler(0, Random.Range(minRotate, maxRotate),0));

			}
			
			// The next call is scheduled inside the length check, so an empty array ends the
			// cycle.
			Invoke("Spawn", Random.Range (spawnMin, spawnMax));
		}
	}
	
	
}
