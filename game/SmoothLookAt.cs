/*
 * Turns this object toward the target each LateUpdate, after Update movement has run, either
 * smoothly or instantly.
 */
using System;
using UnityEngine;

[Serializable, AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    public float damping = 6;
    public bool smooth = true;
    public virtual void LateUpdate()
    {
        if (target)
        {
            // Look at and dampen the rotation
            
            if (smooth){
                Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                // With damping 6 at 60 frames per second, each frame covers a 0.1 fraction of the
                // remaining turn.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }else
                transform.LookAt(target);
        }
    }
    
    public virtual void Start()
    {
        // This keeps physics from rotating the body against the script.
        if (rigidbody)
            rigidbody.freezeRotation = true;
    }
}
