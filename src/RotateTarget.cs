/*
 * Spins its object about z at rotateSpeed degrees per second. The speed keeps growing by
 * rotateSpeedUpRate even after Stop. Disabling resets the speed to 20 and re-enables spinning.
 */
using UnityEngine;

public class RotateTarget : MonoBehaviour {

    public float rotateSpeed;
    public float rotateSpeedUpRate;
    bool rotate = true;

    public void SetRotationSpeed(float val)
    {
        rotateSpeed = val;
    }

    public void Stop()
    {
        rotate = false;
    }

    void OnDisable()
    {
        SetRotationSpeed(20);
        rotate = true;
    }

    void Update () {

        float deltaTime = Time.deltaTime;

        if (rotate)
        {
            this.gameObject.transform.Rotate(0f, 0f, deltaTime * rotateSpeed);
        }
        
        rotateSpeed += deltaTime * rotateSpeedUpRate;
        
	}


    

}
