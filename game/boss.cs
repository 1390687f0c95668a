/*
 * Runs a Unity boss enemy that drifts sideways, fires lasers on a random timer once allowed, and
 * looks more damaged as it takes hits. Start sets life to 20, finds the two child spawn points,
 * waits four seconds and calls Atack, which reschedules itself with Invoke after every call.
 * Tagged trigger contacts change speed, enable attacking or cost life. Each hit runs CheckLife,
 * which changes sprites and drops debris at 15, 10 and 5, and at 0 adds score through Manager,
 * spawns explosions, debris and an alien, then destroys the boss. localAtk carries state between
 * Atack calls to choose the spawn point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class boss : MonoBehaviour
{
    public float speed;
    public int life;
    public GameObject laser;
    public Transform StartAtk;
    public Transform StartAtk2;
    public bool canAtack;
    public AudioClip audioDestruction;
    public Transform explosionPrefab;
    public Transform alienPrefab;
    public Transform destroco;
    public Animator anim;
    public int pts;
    public int localAtk;
    public float delayMin;
    public float delayMax;
    public Sprite[] images;

    public boss()
    {
        // delayMin and delayMax bound the random number of seconds between Atack calls.
        delayMin = 1f;
        delayMax = 2f;
    }

    public virtual IEnumerator Start()
    {
        // Start overwrites any inspector value with 20, so hits pass the CheckLife thresholds 15,
        // 10, 5 and 0 in that order.
        life = 20;
        localAtk = 0;
        anim = (Animator)GetComponent(typeof(Animator));
        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = images[0];
        StartAtk = gameObject.transform.FindChild("StartAtk");
        StartAtk2 = gameObject.transform.FindChild("StartAtk2");
        yield return new WaitForSeconds(4);
        Atack();
    }

    public virtual void Update()
    {
        // speed is in units per second along local x; trigger tags set it to 0, 1.6, 1.8 or 2.
        transform.Translate(Time.deltaTime * speed, 0, 0);
    }

    public virtual void Atack()
    {
        if (canAtack)
        {
            // With life at 5 or more, shots alternate between StartAtk straight and StartAtk2
            // tilted 30 degrees. Below 5, localAtk stays 0 after a StartAtk shot, so only StartAtk
            // fires; for example, at life 4 a shot leaves localAtk at 0.
            if (localAtk == 0)
            {
                Instantiate(laser, StartAtk.transform.position,
                    Quaternion.identity);

                if (life < 5)
                    localAtk = 0;
                else
                    localAtk = 1;
            }
            else
            {
                Instantiate(laser, StartAtk2.transform.position,
                    Quaternion.Euler(0, 0, 30));

                localAtk = 0;
            }
        }

        // The call is rescheduled even while canAtack is false, so the loop keeps checking until a
        // trigger enables attacks.
        Invoke("Atack", UnityEngine.Random.Range(delayMin, delayMax));
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "bullet")
        {
            Destroy(col.gameObject);
            // Each bullet lowers life by exactly one before CheckLife, whose tests match exact
            // values only.
            life--;
            CheckLife();
        }

        if (col.gameObject.tag == "controlSpeed")
            speed = 0;

        if (col.gameObject.tag == "bossAtack")
        {
            speed = 1.8f;
            canAtack = true;
        }

        if (col.gameObject.tag == "bossBack")
        {
            speed = 2;
            canAtack = true;
        }

        if (col.gameObject.tag == "destroyerBullet")
            speed = 1.6f;
    }

    public virtual void CheckLife()
    {
        if (life == 15)
        {
            Instantiate(destroco, transform.position, Quaternion.identity);
            gameObject.GetComponent<SpriteRenderer>().sprite = images[1];

            Instantiate(destroco, transform.position, Quaternion.identity);
        }

        if (life == 10)
        {
            gameObject.transform.Find("smoke").gameObject.SetActive(true);
            GetComponent<SpriteRenderer>().sprite = images[2];

            Instantiate(destroco, transform.position, Quaternion.identity);
        }

        if (life == 5)
        {
            gameObject.transform.Find("smoke2").gameObject.SetActive(true);
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite =
                images[3];

            Instantiate(destroco, transform.position, Quaternion.identity);
        }

        if (life == 0)
        {
            // A scene object named Manager with a Manager component is required here.
            var objmanager = (Manager)GameObject
                .Find("Manager")
                .GetComponent(typeof(Manager));

            objmanager.IncreaseScore(pts);

            Instantiate(explosionPrefab, transform.position,
                Quaternion.identity);

            // Extra explosions and debris are placed one world unit to the right and left of the
            // boss.
            Instantiate(explosionPrefab,
                new Vector2(transform.position.x + 1, transform.position.y),
                Quaternion.identity);

            Instantiate(
                explosionPrefab,
                new Vector2(transform.position.x - 1, transform.position.y),
                Quaternion.identity
            );

            Instantiate(destroco,
                new Vector2(transform.position.x + 1, transform.position.y),
                Quaternion.identity);

            Instantiate(
                destroco,
                new Vector2(transform.position.x - 1, transform.position.y),
                Quaternion.identity
            );

            Instantiate(alienPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
