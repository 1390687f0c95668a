using UnityEngine;

/// <summary>
/// Holds cloud references but has no logic.
/// </summary>
public class respaw : MonoBehaviour
{
	public  GameObject[] Clouds;
	public int posx;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
