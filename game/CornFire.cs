/*
 * A fire button that fires one corn projectile when tapped. Holding it still for over a second
 * while PlayerController.milhoPower is true fires a burst instead. The button is tinted yellow
 * while the power is active, and the player's sprite is swapped while shots are in flight. canFire
 * gates both coroutines, and fireSpecial limits each burst to one start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CornFire : MonoBehaviour
{
    public GameObject cornPrefab;
    public Transform cornStart;
    public Transform Player;
    public Sprite onBullet;
    public Sprite offBullet;
    public float fireDelay = 0.5f;
    
    public GUIText debugText;
    
    /// <summary>
    /// Shared gate: it is cleared during a shot's cooldown, so taps in that window are dropped.
    /// </summary>
    bool canFire = true;
    /// <summary>
    /// Counts bursts started; it is reset only at the end of FireSpecialShot, so a continued hold
    /// cannot start a second burst.
    /// </summary>
    int fireSpecial;
    public float touchTime;
    /// <summary>
    /// The array length sets the burst size; FireOneShot writes index 0, so it needs at least one
    /// element.
    /// </summary>
    public GameObject[] clone; 
    public AudioClip soundOneShot; 
    public AudioClip soundMultipleShot; 
    public virtual void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        fireSpecial=0;       
    }
    
    public virtual void Update()
    {
        if (PlayerController.milhoPower ==true)
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0.92f, 0.016f, 1.0f);
        else
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1.0f);
        if (Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touchCount; i++) 
            {
                var touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                var touchPos = new Vector2(touchPoint.x, touchPoint.y);
                
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        StartCoroutine(FireOneShot());
                        // The hold is timed from here; a touch beginning at t=5.0 and still
                        // stationary at t=6.2 gives 1.2 > 1.
                        touchTime=Time.time;
                    }
                    if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                        if (Time.time - touchTime > 1)
                            if(canFire==true && PlayerController.milhoPower == true)
                                if(fireSpecial<1){
                                fireSpecial++;
                                StartCoroutine(FireSpecialShot());
                            }

                    if (Input.GetTouch(i).phase == TouchPhase.Ended)      
                    {

                    }  
                }
            }
        }
    }
    
    public virtual IEnumerator FireOneShot()
    {
        if (canFire == false )
            yield break ;
        if (!cornStart)
            yield break ;
        Player.GetComponent<SpriteRenderer>().sprite = onBullet;
        GetComponent<AudioSource>().PlayOneShot(soundOneShot, 1f);
        // Only the latest single shot is kept; each tap overwrites slot 0.
        clone[0] = (GameObject)Instantiate(cornPrefab, cornStart.transform.position, cornStart.transform.rotation);
        canFire = false;
        yield return new WaitForSeconds(fireDelay);
        Player.GetComponent<SpriteRenderer>().sprite = offBullet;
        canFire = true;
    }
    
    public virtual IEnumerator FireSpecialShot()
    {
        if (canFire == false )
            yield break ;
        if (!cornStart)
            yield break ;
        Player.GetComponent<SpriteRenderer>().sprite = onBullet;
        GetComponent<AudioSource>().PlayOneShot(soundMultipleShot, 1f);
        var j = 0;
        // One projectile per element, 0.1 seconds apart; a length of 5 fires five shots over about
        // half a second.
        while (j < clone.Length)
        {
            clone[j] = (GameObject)Instantiate(cornPrefab, cornStart.transform.position, cornStart.transform.rotation);
            yield return new WaitForSeconds(0.1F);
            ++ j;
        }
        Player.GetComponent<SpriteRenderer>().sprite = offBullet;
        j = 0;
        // After the burst, firing is blocked for 0.5 seconds, then fireSpecial is cleared so a new
        // hold can burst again.
        canFire = false;
        yield return new WaitForSeconds(0.5F);
        fireSpecial=0;
        canFire=true;
    }
}
