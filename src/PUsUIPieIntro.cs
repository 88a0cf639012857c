/*
 * Runs a one-time pick-up chain intro and exposes it as a static singleton set in Awake. The
 * played flag is loaded from ObscuredPrefs in Start and saved when a pie notice is shown, after
 * which both the notice and the intro do nothing. The intro picks one of two animations by whether
 * the chain can be broken, pauses the game, fades a dim light in, holds it, fades it out and
 * unpauses. A separate helper starts two particle effects and a disco ball.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class PUsUIPieIntro : MonoBehaviour
{
#region Variables

    // Private Variables
    private static PUsUIPieIntro m_instance;
    private bool HasPlayedAnimOnce = false;

    // Public Variables
    [ShowOnly]
    public GameObject myPieNotice01;
    [ShowOnly]
    public GameObject myPieNotice02;
    [ShowOnly]
    public GameObject dimLight;

    public bool isPickUpChainCanBeBroken = false;

    public bool isPUsUIIntro;
    public bool isFirstPULevel = false;

    public float fadeTime;
    public float finalAlpha;
    public float actionHoldUpTime;

    public AudioClip soundPUsChained;
    public AudioClip soundPUsBroken;

    public DiscoBall discoBall;

#endregion

#region General Methods

    public static PUsUIPieIntro Instance
    {
        get
        {
            // Logs an error but still returns null when no instance has woken yet, so callers must
            // not rely on it before Awake.
            if (m_instance == null)
            {
                Debug.LogError("Attempting to access PickUp Pie Intro before it's been created.");
            }
            return m_instance;
        }
    }

    void Awake()
    {
        // There can only be one PickUpPieIntro in a scene at a time.
        if (m_instance != null)
        {
            Debug.LogError("More than one copy of PickUp Pie Intro exists.");
        }
        // A later copy replaces the earlier one after the error is logged, so the last to wake
        // becomes the instance.
        m_instance = this;
    }
#endregion

    // Use this for initialization
    void Start()
    {
        //  Setup Pie Chain Game Objects if missing reference on Editor
        if (myPieNotice01 == null)
        {
            // GameObject.Find returns only active objects, so these fallbacks need the objects
            // active when Start runs; each one found is then hidden.
            myPieNotice01 = GameObject.Find("txtRightOrder");
            myPieNotice01.SetActive(false);
        }

        if (myPieNotice02 == null)
        {
            myPieNotice02 = GameObject.Find("txtWrongOrder");
            myPieNotice02.SetActive(false);
        }

        if (dimLight == null)
        {
            dimLight = GameObject.Find("DimLight");
            dimLight.SetActive(false);
        }
        // Loaded here, so a notice or intro already played in an earlier session is skipped.
        HasPlayedAnimOnce = ObscuredPrefs.GetBool("PIEANIMDONE");
    }

    public void SetPieNoticeDirectly(bool rightOrder)
    {

        if (!HasPlayedAnimOnce)
        {

            // rightOrder shows the chained notice with its sound, otherwise the broken notice with
            // its own; either way the flag is saved so this runs once.
            if (rightOrder)
            {
                GetComponent<AudioSource>().clip = soundPUsChained;
                GetComponent<AudioSource>().Play();
                myPieNotice01.SetActive(true);
                myPieNotice02.SetActive(false);
            }
            else
            {
                GetComponent<AudioSource>().clip = soundPUsBroken;
                GetComponent<AudioSource>().Play();
                myPieNotice01.SetActive(false);
                myPieNotice02.SetActive(true);
            }
            ObscuredPrefs.SetBool("PIEANIMDONE", true);
            HasPlayedAnimOnce = true;
        }

    }
    void StartUIPUsAnimation()
    {
        if (!HasPlayedAnimOnce)
        {
            // The pause is lifted only at the end of FEffect.
            GameState.Instance.isPaused = true;
            if (isPickUpChainCanBeBroken == false)
            {
                GetComponent<Animation>().Play("anim_PickUpsUIIntro01");
            }
            else
            {
                GetComponent<Animation>().Play("anim_PickUpsUIIntro02");
            }
            dimLight.SetActive(true);
            StartCoroutine(FEffect());
        }
    }
    IEnumerator FEffect()
    {
        Image myImage = dimLight.GetComponent<Image>();
        float totalTime = 0f;
        Color c = myImage.color;
        // Time.unscaledDeltaTime keeps the fade moving regardless of time scale; with fadeTime 2
        // and finalAlpha 0.8, alpha is 0.4 after one second.
        while (totalTime < fadeTime)
        {
            c = myImage.color;
            c.a = ((totalTime / fadeTime)) * finalAlpha;
            myImage.color = c;
            totalTime += Time.unscaledDeltaTime;
            yield return null;
        }
        // Set exactly after the loop, since the last step can stop short of finalAlpha.
        c.a = finalAlpha;
        myImage.color = c;
        totalTime = 0f;

        if (isPickUpChainCanBeBroken == false)
        {
            // These two waits hold the dim light at full alpha for five seconds.
            yield return new WaitForSeconds(1.0f);
            GetComponent<AudioSource>().clip = soundPUsChained;
            if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) > 0)
            {
            }
            yield return new WaitForSeconds(4.0f);
        }
        else if (isPickUpChainCanBeBroken == true)
        {
            yield return new WaitForSeconds(1.0f);
            GetComponent<AudioSource>().clip = soundPUsBroken;
            if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) > 0)
            {
            }
            yield return new WaitForSeconds(4.0f);
        }

        while (totalTime < fadeTime)
        {
            c = myImage.color;
            c.a = (1 - (totalTime / fadeTime)) * finalAlpha;
            myImage.color = c;
            totalTime += Time.unscaledDeltaTime;
            yield return null;
        }
        c.a = 0f;
        myImage.color = c;
        dimLight.SetActive(false);

        // Only the unbreakable-chain case waits a further actionHoldUpTime before unpausing.
        if (isPickUpChainCanBeBroken == false)
        {
            yield return new WaitForSeconds(actionHoldUpTime);
        }
        GameState.Instance.isPaused = false;
    }
    private void PlayDiscoAnimation()
    {
        //ChainingParticleEffect01
        GameObject particle01;
        ParticleSystem ps01;
        particle01 = GameObject.Find("ChainingParticleEffect01");
        // Each effect plays only if an object with that name is found; the first also plays its
        // audio source.
        if (particle01)
        {
            ps01 = particle01.GetComponent<ParticleSystem>();
            ps01.Play();
            ps01.GetComponent<AudioSource>().Play();
        }

        GameObject particle02;
        ParticleSystem ps02;
        particle02 = GameObject.Find("ChainingParticleEffect02");
        if (particle02)
        {
            ps02 = particle02.GetComponent<ParticleSystem>();
            ps02.Play();
        }

        // Found by type only when no disco ball was assigned.
        if (discoBall == null)
        {
            discoBall = FindObjectOfType(typeof(DiscoBall)) as DiscoBall;
        }
        discoBall.StartDiscoBall();
    }
}
