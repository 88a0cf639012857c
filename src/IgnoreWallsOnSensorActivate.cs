using UnityEngine;

/// <summary>
/// Ignore walls on sensor activate.
/// </summary>
public class IgnoreWallsOnSensorActivate : MonoBehaviour {
    /// <summary>
    /// The animal that'll ignore the walls.
    /// </summary>
    public PlatformerBunnyMovement movingAnimal;
    public Animator animator;
    public bool isFacingRight = false;

    /// <summary>
    /// When seeing the banana, ignores walls
    /// </summary>
    void OnSensorActivate()
    {
        movingAnimal.ignoreWalls = true;
        // Turns the animal toward this sensor's side.
        if( movingAnimal.isFacingRight != isFacingRight)
        {
            movingAnimal.ChangeDirection(isFacingRight);
        }

        // The message is sent even if the animal has no OnSeeingBanana handler.
        movingAnimal.gameObject.SendMessage("OnSeeingBanana", SendMessageOptions.DontRequireReceiver);

        if(animator != null)
        {
			Debug.Log ("isHungry");
            animator.SetBool("isHungry", true);
        }
    }

    /// <summary>
    /// When not seeing the banana anymore, stops ignoring walls
    /// </summary>
    void OnSensorDeactivate()
    {
        // Walls are restored only if the animal still faces the sensor's side. Otherwise it keeps
        // ignoring them.
        if(movingAnimal.isFacingRight == isFacingRight)
        {
            movingAnimal.ignoreWalls = false;
        }
        if(animator != null)
        {
			Debug.Log ("isNotHungry");
            animator.SetBool("isHungry", false);
        }

    }


}
