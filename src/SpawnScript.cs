/*
 * Spawns obstacles while the player is alive and not paused. On the first active frame it places
 * one regular object at spawnPoints[2]. After that, the static time grows each frame, and once it
 * passes timer plus PlayerScript.spawnerTimeOffset, Spawn creates one object at a random point and
 * SetTimer pushes the threshold further out. The statics time, timer and firstTime are shared by
 * every instance and reset in Start.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// This Class controls the spawn of the regular and the special objects
public class SpawnScript : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject[] spawnObjects, specialObjects;
    public static float time, timer;
    public float cooldown;
    public static float globalCooldown;
    public static bool firstTime;
    public float localOffset;

    public virtual void Start()
    {
        time = 0;
        timer = 1.5f;
        firstTime = true;
        globalCooldown = cooldown;
    }


    public virtual void Update()
    {
        if (PlayerScript.alive && !PlayerScript.pause)
        {
            if (firstTime) // Starts the game by spawning an object
            {
                // Needs at least three spawn points.
                Instantiate(spawnObjects[Random.Range(0, spawnObjects.Length)], spawnPoints[2].position,
                    this.transform.rotation);
                firstTime = false;
            }

            time += Time.deltaTime;


            // Time never resets, so timer is an absolute threshold. With offset 0, the first Spawn
            // fires once time exceeds 1.5, and timer then becomes 3.5.
            if (time > timer + PlayerScript.spawnerTimeOffset)
            {
                Spawn();
                SetTimer();
            }
        }
    }

    public virtual void Spawn()
    {
        int i = Random.Range(0, spawnPoints.Length);
        var probabilitySpawn = Random.value;

        // Regular objects come out 95% of the time: 90% directly and half of the remaining 10%.
        // Special objects make up the other 5%.
        if (probabilitySpawn <= 0.1f)
        {
            var probabilityObject = Random.value;
            if (probabilityObject <= 0.5f)
            {
                Instantiate(spawnObjects[Random.Range(0, spawnObjects.Length)], spawnPoints[i].position,
                    spawnPoints[i].rotation);
            }
            else
            {
                if (PlayerScript.playerProtected == false)
                {
                    Instantiate(specialObjects[Random.Range(0, specialObjects.Length)], spawnPoints[i].position,
                        spawnPoints[i].rotation);
                }
                else
                {
                    // While the player is protected, specialObjects[0] is skipped, so this needs
                    // at least two special objects.
                    Instantiate(specialObjects[Random.Range(1, specialObjects.Length)], spawnPoints[i].position,
                        spawnPoints[i].rotation);
                }
            }
        }
        else
        {
            Instantiate(spawnObjects[Random.Range(0, spawnObjects.Length)], spawnPoints[i].position,
                spawnPoints[i].rotation);
        }
    }

    public virtual void SetTimer()
    {
        // Gaps are 2 s before 15, 1 s from 15 up to 50, and 0.7 s from 50 on. At exactly 15, no
        // branch matches and timer stays unchanged.
        if (time < 15)
        {
            timer += 2f;
        }
        else if (time > 15 && time < 50)
        {
            timer += 1f;
        }
        else if (time > 35)
        {
            timer += 0.7f;
        }
    }
}
