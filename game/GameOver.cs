/*
 * Once the player reference is empty, it marks itself as entered and destroys every object tagged
 * "spawner". isEnter makes this run only once.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOver : MonoBehaviour
{
    public bool isEnter = false;
    public GameObject player;
    public virtual void Start()
    {
        
    }
    
    public virtual void Update()
    {
        // A destroyed player object also tests false, because of Unity's overloaded object check.
        if ((!player) && !isEnter)
        {
            GameOverGUI();
            DestroySpawner();
        }else
        {
            
        }
    }
    
    public virtual void GameOverGUI()
    {
        isEnter=true;
    }
    
    public virtual void DestroySpawner()
    {
        isEnter = true;
        var spawners = GameObject.FindGameObjectsWithTag("spawner");
        var j = 0;
        while (j < spawners.Length)
        {
            Destroy(spawners[j]);
            j++;
        }
    }
}
