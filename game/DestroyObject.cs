using System;
using UnityEngine;

[Serializable]
public class DestroyObject : MonoBehaviour
{
    
    
    public virtual void Start()
    {
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
    }
    
    /// <summary>
    /// Destroys the whole GameObject, not just this component.
    /// </summary>
    public virtual void Destroy()
    {
        Destroy(gameObject);
    }
}
