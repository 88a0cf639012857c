/*
 * Turns hazard objects off while a collider tagged MP stays in this trigger, and back on when it
 * leaves. Start fills empty arrays from the BarbedWire and TrapLimits tags and makes each object
 * active with its Collider2D on. During the stay, the hazards' colliders and renderers and the
 * limits' colliders are disabled. The on sound, animation and OnSwitchTriggered message happen
 * once per stay through hasPlayed. Exit reverses all of it.
 */
using UnityEngine;

public class NewSwitch : MonoBehaviour
{
    public GameObject[] dangerZone;
    public GameObject[] dangerZoneLimits;

    public AudioClip aud_SwitchOn;
    public AudioClip aud_SwitchOff;

    bool hasPlayed;

    Animator switchAnim;

    // Use this for initialization
    void Start()
    {
        if (dangerZone.Length == 0)
        {
            // FindGameObjectsWithTag finds only active objects, so hazards inactive at this point
            // are not collected.
            dangerZone = GameObject.FindGameObjectsWithTag("BarbedWire");
        }
        if (dangerZoneLimits.Length == 0)
        {
            dangerZoneLimits = GameObject.FindGameObjectsWithTag("TrapLimits");
        }

        for (int j = 0; j < dangerZone.Length; j++)
        {
            dangerZone[j].SetActive(true);
            dangerZone[j].gameObject.GetComponent<Collider2D>().enabled = true;
        }

        for (int iii = 0; iii < dangerZoneLimits.Length; iii++)
        {
            dangerZoneLimits[iii].SetActive(true);
            dangerZoneLimits[iii].gameObject.GetComponent<Collider2D>().enabled = true;
        }

        switchAnim = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Runs on each physics step while the MP collider overlaps, so the disabling below is repeated
    /// every step, not done once.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "MP")
        {
            if (!hasPlayed)
            {
                GetComponent<AudioSource>().PlayOneShot(aud_SwitchOn);
                hasPlayed = true;

                GetComponent<Animation>().Play("anim_SwitchOn");

                // SendMessage goes to this GameObject's own components; DontRequireReceiver allows
                // no handler.
                SendMessage("OnSwitchTriggered", SendMessageOptions.DontRequireReceiver);
            }
            for (int i = 0; i < dangerZone.Length; i++)
            {
                dangerZone[i].gameObject.GetComponent<Collider2D>().enabled = false;
                // GetComponentInChildren can return the object's own Renderer; only the first one
                // found is hidden.
                dangerZone[i].gameObject.GetComponentInChildren<Renderer>().enabled = false;
            }

            for (int iii = 0; iii < dangerZoneLimits.Length; iii++)
            {
                dangerZoneLimits[iii].gameObject.GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "MP")
        {
            // Exit is not guarded by hasPlayed, so every MP collider that leaves plays the off
            // sound and restores the hazards.
            hasPlayed = false;

            GetComponent<AudioSource>().PlayOneShot(aud_SwitchOff);

            GetComponent<Animation>().Play("anim_SwitchOff");

            for (int i = 0; i < dangerZone.Length; i++)
            {
                dangerZone[i].gameObject.GetComponent<Collider2D>().enabled = true;
                dangerZone[i].gameObject.GetComponentInChildren<Renderer>().enabled = true;
            }
            for (int iii = 0; iii < dangerZoneLimits.Length; iii++)
            {
                dangerZoneLimits[iii].gameObject.GetComponent<Collider2D>().enabled = true;
            }
        }
    }
}
