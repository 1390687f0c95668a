using System;
using UnityEngine;

[Serializable]
public class Configuration : MonoBehaviour
{
    /// <summary>
    /// Static, so scripts in other scenes, such as FollowPlayer, read the same sound setting.
    /// </summary>
    [NonSerialized]
    public static bool isAudio = false;
    public Sprite spriteOn;
    public Sprite spriteOff;
    public virtual void Start()
    {
        // Each time this object starts, sound is reset to on, whatever was chosen before.
        isAudio = true;
        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = spriteOn;
    }
    
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
        for (int fingerCount = 0; fingerCount < Input.touchCount; fingerCount++) 
        {
            var co = Camera.main.ScreenToWorldPoint(Input.GetTouch(fingerCount).position);
            var ray2d = new Vector2(co.x, co.y);
            // Only touches on this object's own collider count. Only the Began phase toggles, so a
            // held finger toggles once.
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(ray2d))
                if (Input.GetTouch(fingerCount).phase == TouchPhase.Began)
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
    
    public virtual void Main()
    {
    }
}
