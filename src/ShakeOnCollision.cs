/*
 * Shakes a set of transforms when a trigger collider whose tag ends in Barrel enters. Their
 * current local positions are saved, then a coroutine jitters them each frame by a shared random
 * offset until timeLimit seconds pass, with Update advancing the clock. Reset restores the saved
 * positions and clears the state, and isShaking blocks any new shake until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShakeOnCollision : MonoBehaviour
{

    [SerializeField] public Transform[] shakeableObjects;
    [SerializeField] public float shakeLimit;
    [SerializeField] public float timeLimit;

    private float currentTime;
    private int frameCounter;
    private bool isShaking;
    private List<Vector3> originalPos = new List<Vector3>();

    // Start is called before the first frame update
    void Start()
    {
        UpdatePos();
        Reset();
    }

    void UpdatePos() 
    {
        originalPos.Clear();
        for (int i = 0; i < shakeableObjects.Length; i++)
        {
            originalPos.Add(shakeableObjects[i].localPosition);
        }
    }

    void Reset() {
        for(int i=0;i<shakeableObjects.Length;i++)
        {
            shakeableObjects[i].transform.localPosition = originalPos[i];
        }
        currentTime = 0;
        frameCounter = 0;
        isShaking = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isShaking)
        {
            return;
        }
        if (other.tag.EndsWith("Barrel"))
        {
            // Positions are captured again just before shaking, so the objects settle back where
            // they were at this moment rather than where Start found them.
            UpdatePos();
            StartCoroutine(ScreenShake());
            isShaking = true;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (isShaking)
        {
            currentTime += Time.deltaTime;
        }
    }

    IEnumerator ScreenShake()
    {
        while (currentTime < timeLimit)
        {
            frameCounter++;
            float valueX = Random.Range(-shakeLimit, shakeLimit);
            float valueY = Random.Range(-shakeLimit, shakeLimit);
            for(int i=0;i<shakeableObjects.Length;i++)
            {
                shakeableObjects[i].localPosition = new Vector3(
                     shakeableObjects[i].localPosition.x + valueX,
                     shakeableObjects[i].localPosition.y + valueY,
                    shakeableObjects[i].localPosition.z);
            }
            // Offsets accumulate from frame to frame. On every tenth frame the objects snap back
            // to their saved positions, so at most ten offsets build up before a reset.
            if (frameCounter >= 10)
            {
                for (int i = 0; i < shakeableObjects.Length; i++)
                {
                    shakeableObjects[i].transform.localPosition = originalPos[i];
                }
                frameCounter = 0;
                yield return null;
            }
            else
            {
                yield return null;
            }
        }//while loop
        Reset();
    }
}
