/*
 * Records which named rings and the bunny a landed fruit's trigger touches, then turns them into
 * one score change. OnTriggerEnter2D only sets flags and spawns one splat. FruitBulletFire enables
 * the collider on landing and calls EvaluateScore 0.1 s later through Invoke. The result goes to
 * the parent FruitGameMechanics.
 */
using UnityEngine;

public class DetectTargetHit : MonoBehaviour {

    /// <summary>
    /// Each ring flag is numbered after the name that sets it: hit1 by "One" through hit5 by
    /// "Five".
    /// </summary>
    bool hit1;
    bool hit2;
    bool hit3;
    bool hit4;
    bool hit5;
    bool hitTheBunny;
    bool scoredOnce;
    bool splatOnce;
	
	void Start () {
        hit1 = false;
        hit2 = false;
        hit3 = false;
        hit4 = false;
        hit5 = false;
		
	}
  
    /// <summary>
    /// The name tests are independent, so one collider can set several flags. The first trigger of
    /// any collider, matching or not, spawns the splat through that collider's TargetTimeRunner.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name.Contains("Five"))
        {
            Debug.Log("hit 5");
            hit5 = true;
        }

        if (other.name.Contains("Four"))
        {
            Debug.Log("hit 4");
            hit4 = true;
        }

        if (other.name.Contains("Three"))
        {
            Debug.Log("hit  3");
            hit3 = true;
        }

        if (other.name.Contains("Two"))
        {
            Debug.Log("hit 2 ");
            hit2 = true;
        }

        if (other.name.Contains("One"))
        {
            Debug.Log("hit 1 ");
            hit1 = true;
        }

        if (other.name.Contains("BunnyTarget"))
        {
            Debug.Log("hit bunny ");
            hitTheBunny = true;
        }

        if (!splatOnce)
        {
            other.gameObject.GetComponentInParent<TargetTimeRunner>().SpawnSplat(this.gameObject.transform.localPosition);
            splatOnce = true;
        }

    }

    /// <summary>
    /// Scores at most once. A bunny hit outranks every ring and costs a life. Otherwise the
    /// lowest-numbered ring decides and scores six minus its number, so One and Three together give
    /// 5. If no flag is set, scoredOnce stays false.
    /// </summary>
    public void EvaluateScore()
    {
        if (!scoredOnce)
        {
            if(hitTheBunny)
            {
                GetComponentInParent<FruitGameMechanics>().DeductLife();
                scoredOnce = true;
            }
            else if (hit1)
            {
                GetComponentInParent<FruitGameMechanics>().AddToScore(5);
                Debug.Log("SCORE 5");
                scoredOnce = true;
            }
            else if (hit2)
            {
                GetComponentInParent<FruitGameMechanics>().AddToScore(4);
                Debug.Log("SCORE 4");
                scoredOnce = true;
            }
            else if(hit3)
            {
                GetComponentInParent<FruitGameMechanics>().AddToScore(3);
                Debug.Log("SCORE 3");
                scoredOnce = true;
            }
            else if(hit4)
            {
                GetComponentInParent<FruitGameMechanics>().AddToScore(2);
                Debug.Log("SCORE 2");
                scoredOnce = true;
            }
            else if(hit5)
            {
                GetComponentInParent<FruitGameMechanics>().AddToScore(1);
                Debug.Log("SCORE 1");
                scoredOnce = true;
            }
           
        }
  
    }
}
