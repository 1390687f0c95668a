/*
 * Toggles a static audio flag when this object's collider is tapped, swapping its sprite to match,
 * and quits on Escape. The flag is static, so FollowPlayer can read it when a level starts.
 */
using System;
using UnityEngine;

[Serializable]
public class Configuration : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every instance and outlives scene loads.
    /// </summary>
    [NonSerialized]
    public static bool isAudio = false;
    public Sprite spriteOn;
    public Sprite spriteOff;
    public virtual void Start()
    {
        // Every time this object starts, audio is turned back on, whatever was chosen before.
        isAudio = true;
        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = spriteOn;
    }
    
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
        for (int i = 0; i < Input.touchCount; i++) 
        {
            var touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
            var touchPos = new Vector2(touchPoint.x, touchPoint.y);
            // Only touches whose world point resolves to this object's own collider count.
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                    if (!isAudio) 
                    {
                        isAudio = true ;
                        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = spriteOn;
                    }
                    else 
                    {
                        isAudio = false ;
                        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = spriteOff;
                    }
        }
    }
}
