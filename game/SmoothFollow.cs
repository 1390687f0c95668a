using System;
using UnityEngine;

[Serializable, AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10;
    public float height = 5;
    public float heightDamping = 2;
    public float rotationDamping = 3;
    public virtual void LateUpdate()
    {
        // Early out if we don't have a target
        
        if (!target)
            return;
        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y;
        // Height is damped on its own. At heightDamping 2 and 60 fps, each frame closes about 3%
        // of the gap.
        var wantedHeight = target.position.y + height;
        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;
        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // The rotation is yaw only, so this offset is flat: distance units behind the target on
        // the x-z plane.
        transform.position -= (currentRotation * Vector3.forward) * distance;
        // Set the height of the camera
        var newPosition = transform.position;
        // Only y is replaced with the damped height; x and z come straight from the target and the
        // damped yaw.
        newPosition.y = currentHeight;
        transform.position = newPosition;
        // Always look at the target
        transform.LookAt(target);
    }
}
