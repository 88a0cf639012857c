/*
 * While isRunning, ramps a light's intensity up and down by speed each frame between about 3 and
 * 5. The listed objects are deactivated each time the intensity falls back to the bottom.
 */
using UnityEngine;

public class LightIntensity : MonoBehaviour
{

    public Light _light;
    public bool isRunning;
    public float speed;
    public GameObject[] _objects;
    bool increasing = true;
    bool isOn;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isRunning)
        {
            // The direction flips only at a bound, so with speed 0.5 from 5 the intensity steps
            // 4.5, 4, 3.5, 3 and then climbs again.
            if (_light.intensity <= 3f && increasing == false)
            {
                increasing = true;
                for (int i = 0; i < _objects.Length; i++)
                {
                    _objects[i].SetActive(false);
                    isOn = false;
                }
            }
            else if (_light.intensity >= 5f && increasing == true)
            {
                increasing = false;
            }
            if (increasing)
            {
                _light.intensity += speed;
            }
            else
            {
                _light.intensity -= speed;
            }
        }
    }
}
