using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the tick/cross image and light a grading step writes to.
/// </summary>
public class WinScreenPieIndicators : MonoBehaviour
{
    public Image tick_Cross;
    public GameObject greenLight;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
