using System;
using UnityEngine;

[Serializable]
public class Bullet : MonoBehaviour
{
    public float speed;
    
    
    public virtual void Start()
    {
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        // Moves along local negative x at twice speed units per second.
        transform.Translate(-Time.deltaTime * 2 * speed, 0, 0, Space.Self);
    }
}
