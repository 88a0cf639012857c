using UnityEngine;


public class TimeBoostCollision : MonoBehaviour
{
	public float timeWorth;
	public int id;
	public bool hasBeenHit;

    // Use this for initialization
    void Start()
    {

        // Every clock is shown at one fifth of its unit scale, whatever the prefab scale is.
        transform.localScale = new Vector3(.2F, .2F, .2F);
    }

    /// <summary>
    /// Activate function used by parent
    /// </summary>
    public void Activate() 
	{
        this.gameObject.SetActive(true);
    }

	/// <summary>
	/// deactivation function used by parent
	/// </summary>
	public void Deactivate() 
	{
        this.gameObject.SetActive(false);
		// The hit flag is cleared so a reused clock is not counted as picked up again.
		hasBeenHit = false;
    }


	/// <summary>
	/// On player touching clock, marks clock as hit
	/// </summary>
	void OnTriggerEnter2D() 
	{
		hasBeenHit = true;
	}
}
