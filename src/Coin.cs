/*
 * Spins the coin about its up axis from a random start angle while spin is true, and plays its
 * sound at a pitch moved randomly by up to 0.1 either way. Update lowers rotateSpeed when
 * reduceSpeed is set, so the spin slows down.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour
{

    public bool spin = false;
    public float rotateSpeed = 1f;
    public bool reduceSpeed = false;
    public float reduceSpeedRatio = 0.1f;

    public AudioSource sfx;

    // Use this for initialization
    void Start()
    {
        transform.Rotate(transform.up, Random.Range(0f, 360f));
        StartCoroutine("Spin");

        sfx.pitch = Random.Range(sfx.pitch - .1f, sfx.pitch + .1f);
        sfx.Play();
    }
    public void stop()
    {
        StopCoroutine("Spin");
    }

    IEnumerator Spin()
    {
        // spin is read on each loop; once the loop ends, setting spin again does not restart it.
        while (spin)
        {
            // At rotateSpeed 1 this is one full turn per second.
            transform.Rotate(transform.up, (360) * rotateSpeed * Time.deltaTime);
            yield return 0;
        }
    }

    void Update()
    {
        if (reduceSpeed && rotateSpeed > 0)
        {
            rotateSpeed -= reduceSpeedRatio * Time.deltaTime;
        }
    }

}
