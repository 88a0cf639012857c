using UnityEngine;
using UnityEngine.UI;

public class ButtonDisabler : MonoBehaviour
{

    public Button otherButton;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Disables the other button for `time` seconds. Invoke runs on scaled time, so a timeScale of
    /// 0 delays re-enabling.
    /// </summary>
    public void setInteractlAble(float time)
    {
        otherButton.interactable = false;
        Invoke("setActiveAgain", time);
    }
    void setActiveAgain()
    {
        otherButton.interactable = true;
    }
}
