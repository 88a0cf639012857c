using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Results screen controller; a tap speeds up the remaining animations.
/// </summary>
public class WinScreenManager : MonoBehaviour
{

    public static WinScreenManager Instance = null;
    public GameObject RefillPanel;

    [SerializeField] public WinScreenStats _winScreenStats;
    public GameObject panelShareControls;
    public PanelMoveAnimation[] buttons;


    public bool isTest = false;

    private void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {
            //if not, set instance to this
            Instance = this;
        }

        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            //Then destroy this.This enforces our singleton pattern, meaning there can only ever be one instance of a WinScreenManager.
            Destroy(gameObject);
        }
    }
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Every tap applies again, so the happy meter speed doubles per tap: two taps make it four
        // times faster.
        if (Input.GetButtonDown("Fire1"))
        {
            Debug.Log("Tap");
            _winScreenStats.happyMeterSpeed *= 2;
            // Dividing by 1 leaves these values unchanged; only the meter speed, coin-to-badge
            // delay and button timings change.
            _winScreenStats.happyMeterParticlesSpeed /= 1f;
            _winScreenStats.coinsAnimTime /= 1f;
            _winScreenStats.heartMoveSpeed /= 1f;
            _winScreenStats.heartScaleSpeed /= 1f;
            _winScreenStats.coinsToBadgeDelay /= 1.5f;
            _winScreenStats.showButtonsDelay /= 1f;
            _winScreenStats.mgPopupDelay /= 1f;
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i] != null)
                {
                    // Each tap cuts button delay and duration to two thirds, so two taps leave
                    // about 0.44 of the original.
                    buttons[i].delayToAnimate /= 1.5f;
                    buttons[i].timeToAnimate /= 1.5f;
                }
                
            }

        }
        if(isTest)
        {
            isTest = false;
            setPickUpIndicators();
        }
            
    }
    public void setPickUpIndicators()
    {     
      Debug.Log("Happy Points " + UIManager_inGame.instance.getHappyMeterPoints());
      _winScreenStats.setHappyMeterPoints(UIManager_inGame.instance.getHappyMeterPoints());
      // A level with treats grades its pie first; the grading then fills the meter.
      if (WinScreenPickup.Instance != null && PickupManager.Instance.targetSequence.Length > 0)
      {
          WinScreenPickup.Instance.setIndicators();
          return;
      }
      _winScreenStats.startAnimatingHappyMeter();
    }

    void startSettingPickUps()
    {
    }

    public void displayResultStats()
    {
    }

    void setResultScreenStats()
    {
    }
}
