using UnityEngine;

public class SlowMotionDeath : MonoBehaviour {
    //how long the effect stays active
    public float activeTime;
    //how much to slow down time by for slow motion effect
    public float slowAmmount;
    public float minForce, maxForce;

    bool isActive = false;  //is the object being pushed and rotated?
    public float rotate;
    public float scaleAmmount;
    Vector3 force;


    /// <summary>
    /// Each axis gets an independent random force; Rigidbody2D.AddForce drops the z component.
    /// </summary>
    public void Activate() {
        //activate the effect
        force.x = Random.Range(minForce, maxForce);
        force.y = Random.Range(minForce, maxForce);
        force.z = Random.Range(minForce, maxForce);

        gameObject.GetComponent<Rigidbody2D>().AddForce(force);

        //change the time in the game
        Time.timeScale = slowAmmount;
        //enable the update() function
        isActive = true;
        revertTime = false;

        //grow the GameObject
        LeanTween.scale(gameObject, new Vector3(scaleAmmount, scaleAmmount, 0), activeTime*2);
    }

    bool revertTime = false;
    float timer = 0;
    void Update() {
        //this is a countdown timer

        if (isActive) {

            
            
            if (!revertTime){
                //wait till the timer finishes before putting the time back to normal
                float inv = 1.0f / slowAmmount;
                timer += Time.deltaTime*inv;
                    if (timer > activeTime)
                    {
                        revertTime = true;
                        timer = 0;
                    Time.timeScale = 1.0f;
                }
            }
            
        }

        // Spinning continues after time is restored, because isActive is never cleared in this
        // class.
        if (isActive) {
            //rotate the gameObject
            gameObject.transform.Rotate(new Vector3(0, 0, rotate * Time.deltaTime));
        }

    }

}
