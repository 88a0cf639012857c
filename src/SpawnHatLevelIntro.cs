/*
 * Runs a level intro that sends bunnies from the bank walking into a hat. After startDelay it
 * reads the bank count. After a further countShowDelay it shows the hat and counters and spawns
 * that many walking bunnies. Each arrival reported through PlusOneBunny raises the hat counter and
 * the sound pitch. The last arrival, or an empty bank, calls finishIntro, which hides the floor
 * and counters, replays the bunny animator and starts the background fade and merge tween.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpawnHatLevelIntro : MonoBehaviour {

    public GameObject BunnyHat;
    public Text sourceCouner;
    public Text sinkCounter;
    public Text animationCounter;
    public AudioSource sound;
    public AnimationHandler _animHandler;
    public Image BG;
    public Animator bunnyAnimator;
    public PanelSizeAnimation spawnHat;
    public GameObject rainBow;
    public float textSpeed;
    public float bgFadeDelay;
    public float bgAlphaSpeed;
    public float mergeDelay;
    /// <summary>
    /// The next number shown while TextRoutine counts the bunnies over.
    /// </summary>
    int counter;

    [Header("NEW WALKING BUNNIES INTRO")]


    public GameObject introBunny;

    public ParticleSystem burst;

    public ParticleSystem ring;

    public ParticleSystem aura;

    public GameObject floorObject;

    public RectTransform parentObject;

    public RectTransform[] spawnPosition;

    /// <summary>
    /// The number of bunnies to spawn, read once from the bank.
    /// </summary>
    int spawnAmmount;

    int spawningCount;

    int hatCount;

    public float sfxPitchMod;

    public float startDelay = 1.0f;

    public float countShowDelay = 1.0f;


    // Use this for initialization
    void Start()
    {
        Invoke("startSequence", startDelay);
    }

    void startSequence()
    {
        // Read only here, so later bank changes do not change how many bunnies spawn or when the
        // intro ends.
        spawnAmmount = BunnyBank.GetBunnyCount();
        Invoke("showBunnyCounts", countShowDelay);
    }

    void showBunnyCounts()
    {
        BunnyHat.SetActive(true);
        animationCounter.text = BunnyBank.GetBunnyCount().ToString();
        sinkCounter.text = "0";
        sinkCounter.gameObject.SetActive(true);
        StartCoroutine(SpawnBunnies());
    }

    IEnumerator TextRoutine()
    {
        yield return new WaitForSeconds(countShowDelay);

        animationCounter.gameObject.SetActive(true);

        // Counts up to the bank count inclusive. With three bunnies the source reads 3, 2, 1, 0
        // and the sink reads 0, 1, 2, 3.
        while (counter <= BunnyBank.GetBunnyCount())
        {
            animationCounter.rectTransform.position = sourceCouner.rectTransform.position;
            sound.Play();
            yield return new WaitForSeconds(textSpeed);
            LeanTween.move(animationCounter.rectTransform, sinkCounter.rectTransform.anchoredPosition, textSpeed);
            sourceCouner.text = (BunnyBank.GetBunnyCount() - counter).ToString();
            spawnHat.startAnimation();
            animationCounter.text = sourceCouner.text;
            sinkCounter.text = (counter++).ToString();
        }
        animationCounter.gameObject.SetActive(false);
        sourceCouner.gameObject.SetActive(false);
        showBunnyPoping();
        spawnHat.maxScale = new Vector3(1f, 1f, 1f);
        spawnHat.startAnimation();
    }

    void showBunnyPoping()
    {
        bunnyAnimator.enabled = true;
        // Turning the object off and on again restarts its Animator from the default state.
        bunnyAnimator.gameObject.SetActive(false);
        bunnyAnimator.gameObject.SetActive(true);
        StartCoroutine(BgRoutine());
    }

    IEnumerator BgRoutine()
    {
        yield return new WaitForSeconds(bgFadeDelay);

        mergetoSpawnHat();

        while (BG.color.a > 0)
        {
            // Each step subtracts the last frame's deltaTime, not the bgAlphaSpeed wait, so the
            // fade speed depends on both the wait and the frame rate.
            BG.color = new Color(BG.color.r, BG.color.g, BG.color.b, BG.color.a - Time.deltaTime);
            if (BG.color.a < 0.4f)
            {
                rainBow.SetActive(false);
            }
            yield return new WaitForSeconds(bgAlphaSpeed);
        }
    }

    void mergetoSpawnHat()
    {
        _animHandler.StartTween();
    }

    IEnumerator SpawnBunnies()
    {
        // Spawns exactly spawnAmmount bunnies.
        while (spawnAmmount - 1 >= spawningCount)
        {
            int RandomNum = 0;

            // RandomNum is still 0 here, so every bunny starts at the first spawn position.
            GameObject bunny = (GameObject)Instantiate(introBunny, spawnPosition[RandomNum].position, Quaternion.identity);
            bunny.transform.SetParent(parentObject.transform);
            // Resets the scale after reparenting, because SetParent keeps the world scale.
            bunny.transform.localScale = new Vector3(1, 1, 1);
            // The integer Range excludes its upper bound, so offsets run from -40 to 49 and the
            // colliders sit at different heights.
            RandomNum = Random.Range(-40, 50);

            bunny.gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, RandomNum);
            bunny.GetComponent<PlatformerBunnyMovement>().ChangeDirection(true);
            bunny.GetComponent<PlatformerBunnyMovement>().movingSpeed = 10;

            var RandomFloat = Random.Range(0.2f, .4f);
            yield return new WaitForSeconds(RandomFloat);
            spawningCount++;
        }
        // With an empty bank no bunny comes to the hat, so the intro is closed here.
        if (spawnAmmount <= 0) { finishIntro(); }
    }
    public void PlusOneBunny()
    {

        sound.Play();
        // The sound plays at the current pitch before the pitch is raised, so the first arrival
        // uses the original pitch.
        sound.pitch = sound.pitch + sfxPitchMod;

        // The finish check is an exact match, so arrivals beyond spawnAmmount do not finish the
        // intro again.
        hatCount++;
        sinkCounter.text = hatCount.ToString();
        spawnHat.startAnimation();

        // Finishes the intro once every bunny to spawn has reached the hat.
        if (hatCount == spawnAmmount)
        {
            finishIntro();
        }
    }

    void finishIntro()
    {
        floorObject.SetActive(false);
        animationCounter.gameObject.SetActive(false);
        sourceCouner.gameObject.SetActive(false);
        showBunnyPoping();
        spawnHat.maxScale = new Vector3(1f, 1f, 1f);
        spawnHat.startAnimation();
    }

    public void KillParticles()
    {
        aura.Clear();
        // For each of the three systems, Clear removes live particles and disabling emission stops
        // new ones.
        aura.enableEmission = false;

        ring.Clear();
        ring.enableEmission = false;

        burst.Clear();
        burst.enableEmission = false;
    }

}
