/*
 * Destroys whatever enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class Destroyer : MonoBehaviour
{
    
    
    public virtual void Start()
    {
        
        
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
        }
        // A parented collider takes its parent and siblings with it.
        if (other.gameObject.transform.parent)
            Destroy(other.gameObject.transform.parent.gameObject);
        else
            Destroy(other.gameObject);
    }
}
