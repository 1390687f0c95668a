/*
 * At start, applies Configuration.isAudio to the global audio pause (skipped when isTest). Each
 * frame it eases its x position after the player, looking the player up by tag until one is found.
 * Escape loads scene index 1.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowPlayer : MonoBehaviour
{
    public GameObject player;
    public float smoothTime = 0.4f;
    public bool cameraFollowX = true;
    public bool cameraFollowY = true;
    public bool cameraFollowHeight = false;
    public float cameraHeight = 2.5f;
    public Vector2 velocity = new Vector2();
    public bool isTest = false;
    public virtual void Start()
    {
        if (!isTest)
            if (!Configuration.isAudio)
                AudioListener.pause = true;
            else
                AudioListener.pause = false;
    }
    
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel(1);
        if (!player)
            player = GameObject.FindGameObjectWithTag("Player");
        else
        {
            var newPosition = transform.position;
            // The start value is player x + 3, not this object's previous x; it moves toward
            // player x + 2.5 using the stored velocity. Only x changes.
            newPosition.x = Mathf.SmoothDamp(player.transform.position.x + 3, player.transform.position.x + 2.5f, ref velocity.x, smoothTime);
            transform.position = newPosition;
        }
    }
}
