/*
 * Spawns bunnies from the hat. Spawn runs when the SpawnerClickTrigger sends it. While BunnyBank
 * has bunnies and spawnedObjects is below both totalBunnies and the bank count, it instantiates
 * objectTemplate, points it left or right, updates the counters and three on-screen icons, then
 * plays the pop animation and sound and sends OnSpawn. At the cap it shows the tutorial once until
 * closed, and with an empty bank it opens the refill popup at most once every 2 seconds. BunnyGone
 * gives a slot back.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Spawner : MonoBehaviour 
{
	public static Spawner Instance = null;
	
	public Transform objectTemplate;
	public enum SpawnDirection
	{
		RIGHT,
		LEFT,
	}
	public SpawnDirection spawnDirection = SpawnDirection.RIGHT;
	public int bunniesAvailable = 10;
	public int totalBunnies = 10;
	public Sprite bunnyIconOn;
	public Sprite bunnyIconOff;
	public SpriteRenderer[] BunnySpawnedIcons;
	[HideInInspector]
	public int spawnedObjects;
	
	private int scaleMultiplier = 1;
	private Animator animSpawner;
	private bool isPopping;
	public TextMesh BunnyBankCount;
	public GameObject ParticleEffcet;

	public ActionTutorial actionTutorial;
	bool isWarningSpawned;
	bool hasShownPopup;
	
	void Awake()
	{
		// Only the first Spawner to wake becomes Instance; later ones destroy their whole
		// GameObject.
		if (Instance == null) {
            Instance = this;
        } else if (Instance != this) {
        	Destroy(gameObject);
        }
		
		if (spawnDirection == SpawnDirection.RIGHT)
			scaleMultiplier = 1;
		else
			scaleMultiplier = -1;
	}
	// Use this for initialization
	void Start () 
	{
		float y = transform.eulerAngles.y;
		// Rounding to two decimals lets a rotation such as 179.999 count as 180; angles other than
		// 0 or 180 keep the inspector direction.
		y =Mathf.Round(y*100f)/100f;

		if(y == 180)
		{
			spawnDirection = SpawnDirection.LEFT;
		}else if(y == 0)
		{
			spawnDirection = SpawnDirection.RIGHT;
		}
	}
	
	void Update()
	{
	}
	void Spawn () 
	{
		animSpawner = GetComponentInChildren<Animator>();
		// SendMessage still reaches disabled components, so a spawner switched off with Disable
		// returns here.
		if(!enabled)
			return;
		if(BunnyBank.GetBunnyCount()>0)
		{
			// Example: with totalBunnies 3, a bank of 2 and 2 bunnies out, the bank limit blocks
			// the spawn.
			if(spawnedObjects < totalBunnies && spawnedObjects < BunnyBank.GetBunnyCount())
			{
				Transform spawn = ExecuteSpawn();
				animSpawner.SetTrigger("TriggerPop");
				if(GetComponent<AudioSource>() != null)
				{
					GetComponent<AudioSource>().Play();
				}
				
				SendMessage("OnSpawn", spawn, SendMessageOptions.DontRequireReceiver);
			}else if(spawnedObjects == totalBunnies && !isWarningSpawned)
			{
				Debug.Log("Cool Down Dude");

				isWarningSpawned = true;
				if(actionTutorial != null)
				{
					actionTutorial.OnSetActive();
					actionTutorial.CallbackEvent.AddListener(OnTutorialClosed);
				}
			}
		}else if(!hasShownPopup)
		{
			hasShownPopup = true;
			// The popup is shown with its watch-ad panel active, and resetHasShown allows it again
			// after 2 seconds.
			RewardPanel rewardPanel = GameManager.instance.lifeManager.showRefillPopup();
			rewardPanel.WatchAdPanel.SetActive(true);
			Debug.Log("Bank Account Zero");
			Invoke("resetHasShown",2f);
		}
	}
	public void OnTutorialClosed()
	{
		isWarningSpawned = false;
	}
	void resetHasShown()
	{
		hasShownPopup = false;
	}
	
	public void Enable ()
	{
		enabled = true;
		SendMessage("OnSpawnerEnabled",SendMessageOptions.DontRequireReceiver);
	}
	
	public void Disable ()
	{
		enabled = false;
		SendMessage("OnSpawnerDisabled",SendMessageOptions.DontRequireReceiver);
	}

	public Transform ExecuteSpawn ()
	{
		Transform spawn = Instantiate(objectTemplate, transform.position, Quaternion.identity) as Transform;
		Vector3 spawnLocalScale = spawn.localScale;
		if (spawnDirection == SpawnDirection.LEFT)
			spawn.SendMessage("ChangeDirection",false);
		else if(spawnDirection == SpawnDirection.RIGHT)
			spawn.SendMessage("ChangeDirection",true);
		spawnedObjects++;
		// bunniesAvailable and spawnedObjects move together here and in BunnyGone, which reverses
		// both.
		bunniesAvailable--;

		UpdateBunnySpawnIcon();
		return spawn;
	}
	public void BunnyGone()
	{
		bunniesAvailable++;
		spawnedObjects--;
		UpdateBunnySpawnIcon();
	}
	void UpdateBunnySpawnIcon()
	{
		// Icons fill left to right, one per spawned bunny; any count outside 0 to 3 leaves them
		// unchanged, and the array needs at least three entries.
		if(spawnedObjects == 0)
		{
			BunnySpawnedIcons[0].sprite = bunnyIconOff;
			BunnySpawnedIcons[1].sprite = bunnyIconOff;
			BunnySpawnedIcons[2].sprite = bunnyIconOff;
		}else if(spawnedObjects == 1)
		{
			BunnySpawnedIcons[0].sprite = bunnyIconOn;
			BunnySpawnedIcons[1].sprite = bunnyIconOff;
			BunnySpawnedIcons[2].sprite = bunnyIconOff;
		}else if(spawnedObjects == 2)
		{
			BunnySpawnedIcons[0].sprite = bunnyIconOn;
			BunnySpawnedIcons[1].sprite = bunnyIconOn;
			BunnySpawnedIcons[2].sprite = bunnyIconOff;
		}else if(spawnedObjects == 3)
		{
			BunnySpawnedIcons[0].sprite = bunnyIconOn;
			BunnySpawnedIcons[1].sprite = bunnyIconOn;
			BunnySpawnedIcons[2].sprite = bunnyIconOn;
		}
	}

	public void updateBunnyBankCount(bool showEffect)
	{
		if(showEffect)
		{
			// Turning the effect off and on restarts it.
			ParticleEffcet.SetActive(false);
			ParticleEffcet.SetActive(true);
		}
		BunnyBankCount.text = BunnyBank.GetBunnyCount().ToString();
		if(AdsManager.isAdUnlock == 1)
		{
			// While ads are unlocked the label shows an infinity sign instead of the bank count.
			BunnyBankCount.text="∞";
		}
		
	}
	
}
