/*
 * Animates one thrown fruit from the pointer position and lets it score where it lands. Update
 * spins the sprite, shrinks it from 8 to 2 and moves it up to an apex and back down. All of this
 * is driven by progress fields that grow with throwTime. On landing the sprite hides and the
 * trigger collider turns on so DetectTargetHit can register hits. After 0.1 s, DestroyAfterTime
 * scores through TargetScript and removes the fruit and its separate shadow.
 */
using UnityEngine;

public class FruitBulletFire : MonoBehaviour {

    public GameObject fruitSprite;
    public GameObject fruitSplat;
    public GameObject fruitShadow;

    public float throwTime;
    public float apexHeight;
    public float randomRotationMax;
    public float randomRotationMin;

    public DetectTargetHit TargetScript;

    float  rotationVal;
    Vector3 originalScale;
    Vector3 originalPos;

    public bool hasHitSomething;
    bool apexReached;
    bool depthReached;
    bool landed;

    float percentCompletedScale;
    float percentCompletedUp;
    float percentCompletedDown;

    
    Vector3 originalScaleShadow;

    GameObject Shadow;

    void Start () {

        fruitSprite.transform.localScale = new Vector3(8,8,1);
        originalScale = fruitSprite.transform.localScale;
        originalPos = fruitSprite.transform.localPosition;
        rotationVal = UnityEngine.Random.Range(randomRotationMin, randomRotationMax);
        // The collider stays off during flight so that only objects under the landing point
        // trigger.
        this.gameObject.GetComponent<CircleCollider2D>().enabled = false;

        // The shadow has no parent, so both destroy methods remove it explicitly.
        Shadow = (GameObject)Instantiate(fruitShadow, this.gameObject.transform.localPosition, Quaternion.identity);
        originalScaleShadow = Shadow.transform.localScale;
    }

    /// <summary>
    /// Hides the flying sprite and arms the trigger collider for DetectTargetHit.
    /// </summary>
    void EnableCollision()
    {
        fruitSprite.GetComponent<SpriteRenderer>().enabled = false;
        this.gameObject.GetComponent<CircleCollider2D>().enabled = true;
    }
	// Update is called once per frame
	void Update () {

        LerpRotation();

        if (!depthReached)
        {
            LerpScale();     
        }

        if(apexReached)
        {
            LerpPositionDown();
        }
        else
        {
            LerpPositionUp();
        }

        // Rise progress grows twice as fast as scale progress, so it reaches 1 just as scale
        // progress passes 0.5 and the apex switch fires. With throwTime 2 the rise takes 0.25 s.
        percentCompletedScale += Time.deltaTime * throwTime;
        percentCompletedUp += Time.deltaTime * throwTime * 2;
  

    }

    void LerpPositionDown()
    {

        // Descends apexHeight in y from the apex while moving further along z.
        fruitSprite.transform.localPosition = Vector3.Lerp(originalPos, new Vector3(originalPos.x, originalPos.y - apexHeight, originalPos.z + apexHeight), percentCompletedDown);
        // Like the rise, this reaches 1 in half of 1/throwTime seconds.
        percentCompletedDown += Time.deltaTime * throwTime * 2;

        // Landing queues DestroyAfterTime once, so the fruit's score is evaluated once.
        if(percentCompletedDown > 1 && !landed)
        {
            landed = true;
            EnableCollision();
            // The 0.1 s delay gives the newly enabled trigger time to fire before scoring.
            Invoke("DestroyAfterTime", 0.1f);
        }
    }

    void LerpPositionUp()
    {
        fruitSprite.transform.localPosition = Vector3.Lerp(originalPos, new Vector3(originalPos.x, originalPos.y + apexHeight, originalPos.z + apexHeight), percentCompletedUp);
        
        if(percentCompletedScale > .5)
        {
            apexReached = true;
            // Rebasing originalPos makes LerpPositionDown start from the apex. After apexReached
            // is set, Update stops calling this method, so it runs once.
            originalPos = fruitSprite.transform.localPosition;
        }


    }

    void LerpScale()
    {
        // Shrinks the sprite from 8 to 2 and stops at scale progress 1.
        fruitSprite.transform.localScale = Vector3.Lerp(originalScale, new Vector3(2.0f, 2.0f, 1.0f), percentCompletedScale);

        if(percentCompletedScale > 1)
        {
            depthReached = true;
        }

        // The shadow scales toward 1 on the same progress.
        Shadow.transform.localScale = Vector3.Lerp(originalScaleShadow, new Vector3(1.0f, 1.0f, 1.0f), percentCompletedScale);
           

    }

    void LerpRotation()
    {

        fruitSprite.transform.Rotate(0,0, Time.deltaTime *rotationVal);
    }

    /// <summary>
    /// Scores immediately, while the fruit and shadow disappear 0.1 s later.
    /// </summary>
    void DestroyAfterTime()
    {
        Destroy(this.gameObject,0.1f);
        Destroy(Shadow.gameObject, 0.1f);
        TargetScript.EvaluateScore();
    }

    /// <summary>
    /// FruitGameMechanics.Restart reaches this by name through BroadcastMessage.
    /// </summary>
    public void DestroyInstantly()
    {
        Destroy(Shadow);
        Destroy(this.gameObject);
    }
}
