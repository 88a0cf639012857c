/*
 * Runs the fruit-throwing round. The crosshair follows the pointer while Fire1 is held. On
 * release, if the cooldown has passed, a fruit bullet spawns at the pointer's world position as a
 * child of this object. Fruits report back through AddToScore and DeductLife. The round ends when
 * the timer label drops below zero or lives run out. Restart then halts Update with isOver,
 * removes child fruits and calls GameManager_KT.GameOver.
 */
using UnityEngine;
using UnityEngine.UI;



public class FruitGameMechanics : MonoBehaviour {



    public GameObject fruitBullet;
    public float shootCooldown;

    public SpriteRenderer crosshair;

    public Text ammoNo;
    public Text Score;
    public GameManager_KT directorScript;
    public Text timer;
    public SpriteRenderer bunnySprite;

    public Image[] lives;
    int lifeValue;

    bool canFire = true;
    bool hasClicked;
    bool isOver; // the game ended (time or lives); turning the visuals on again starts the next
    float timeCount;

    void Start()
    {
        timeCount = 0;
        lifeValue = lives.Length;
        ammoNo.text = "Loaded";
    }

    void OnEnable()
    {
        isOver = false;
    }

    void Update()
    {
        if (isOver)
        {
            return;
        }
        timeCount += Time.deltaTime;

        // timeCount restarts at each shot. With shootCooldown 0.5, firing is allowed again once
        // more than 0.5 s has passed.
        if (shootCooldown < timeCount)
        {
            ammoNo.text = "Loaded";
            canFire = true;
        }

        if (Input.GetButtonDown("Fire1"))
        {
            hasClicked = true;
            crosshair.enabled = true;
        }
            
        if(Input.GetButtonUp("Fire1") )
        {
            crosshair.enabled = false;

            if (canFire)
            {
                ammoNo.text = "------";
                canFire = false; timeCount = 0;
                hasClicked = false;

                // Mouse z is 0, so adding 10 places the point 10 units in front of the camera.
                Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 10.0f);
                mousePos = Camera.main.ScreenToWorldPoint(mousePos);
                GameObject newBullet = (GameObject)Instantiate(fruitBullet, mousePos, Quaternion.identity);
                // Parenting lets Restart's BroadcastMessage reach the fruit and lets lookups for
                // FruitGameMechanics in its parents find this component.
                newBullet.transform.parent = this.gameObject.transform;
               

            }
         }

        if (hasClicked)
        {
            DrawCrosshair();
        }

        // This reads the timer from its label text; once the shown time is below zero the game ends.
        if(float.Parse(timer.text) < 0)
        {
            // Refills lives for the next game before ending this one.
            lifeValue = lives.Length;
            Restart();
        }


    }

    void DrawCrosshair()
    {
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 10.0f);
        crosshair.transform.position = Camera.main.ScreenToWorldPoint(mousePos);
    }

    public void AddToScore(int val)
    {
        // The score exists only as label text, so it is parsed, increased and written back.
        Score.text = (int.Parse(Score.text) + val).ToString();
    }


    /// <summary>
    /// Flashes the bunny red for 0.05 s. The decremented count is used as the index of the icon to
    /// hide. With 3 icons the first hit hides lives[2] and the second hides lives[1]. The third
    /// reaches 0 and restarts instead.
    /// </summary>
    public void DeductLife()
    {
        bunnySprite.color = Color.red;
        Invoke("BunnyWhite", 0.05f);
        lifeValue --;

        if(lifeValue <= 0)
        {
           
            lifeValue = lives.Length;

            Restart();
        }
        else
        {
            lives[lifeValue].enabled = false;
        }

    }

    void BunnyWhite()
    {
        bunnySprite.color =Color.white;
    }

    /// <summary>
    /// Clearing isOver again happens in OnEnable.
    /// </summary>
    void Restart()
    {
        isOver = true;
        BroadcastMessage("DestroyInstantly", SendMessageOptions.DontRequireReceiver);
        directorScript.GameOver();
        
    }
}
