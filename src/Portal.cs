/*
 * Sends the player to a secret minigame level. Start works out which entry of secretLvlName this
 * level should use from ObscuredPrefs. The first player entry plays the sound, fixes and saves the
 * choice, notifies GameState, unlocks portal achievements and runs the close-and-iris teleport
 * that ends by asking GameState to load the chosen scene. CheckIfPortalInGame decides whether the
 * portal opens or only chain effects play.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Portal : MonoBehaviour {
	public AudioClip aud_Portal;
	public string[] secretLvlName;
	public int randomSecretLevelNumber;
	bool hasPlayed;
	public int currentSecretLevelOrder = 0;
	public bool isRandomLevel;
	public bool isPortalInGame;
	public GameObject IrisShotEffect;
	public ParticleSystem myParticleSystem;
	public Animator portalAnim;
	public int isBackFromPortal;
	public int currentLevelIndex;
	bool needToSave;

	void Start()
	{
		CheckPortalLevelData();
		portalAnim = GetComponent<Animator>();
		myParticleSystem.Stop();

	}

	void PlaySound()
	{
		
		GetComponent<AudioSource>().PlayOneShot(aud_Portal);

	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		
		// hasPlayed makes the portal fire only once per scene load.
		if (other.gameObject.tag == "Player" && !hasPlayed) 
		{
			PlaySound();
			hasPlayed = true;
			// Example with three names, SECRETLEVELORDER 1 and nothing saved for this level: index
			// 1 is used, secretLevel_<level> is saved as 1 and the order becomes 2, so later
			// visits reuse index 1.
			if(currentSecretLevelOrder <secretLvlName.Length)
			{
				randomSecretLevelNumber = currentSecretLevelOrder;
				if(needToSave)
				{
					SaveSecretLevelOrder();
				}
			}
			

			// Only the very first portal entry sets these flags, because IfFirstTimeForPopup stays
			// 1 afterwards.
			if(ObscuredPrefs.GetInt("IfFirstTimeForPopup",0) == 0)
			{
				ObscuredPrefs.SetInt("IfFirstTimeForPopup",1);
				ObscuredPrefs.SetInt("canShowMgPopup",1);
			}

			
			if(isRandomLevel)
			{
				 // When every name has been handed out and this level has none saved, the pick is
				 // random and overrides the ordered index above.
				 randomSecretLevelNumber = AdvancedRandom.Range (0, secretLvlName.Length);
			}


			// The bunny is stored before GameState gets OnTouchPortal.
			GameState.Instance.portalBunny = other.gameObject;
			GameState.Instance.SendMessage("OnTouchPortal", gameObject);
			StartCoroutine(StartTeleportation());


			SocialAchievementSystem portalLogComunicator = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
			portalLogComunicator.SendMessage("UnlockEnterPortalAchievement");
			portalLogComunicator.SendMessage("UpdateThinkingWithPortalsAchievement");
		}
	}

	void CheckPortalLevelData()
	{
		// SECRETLEVELORDER counts how many secret levels have been handed out so far; the value
		// saved for this level index, if there is one, overrides it, even once all are handed out.
		currentSecretLevelOrder = ObscuredPrefs.GetInt("SECRETLEVELORDER",currentSecretLevelOrder);
		// The -1 default marks a level that has no saved secret slot yet.
		if(currentSecretLevelOrder == secretLvlName.Length && ObscuredPrefs.GetInt("secretLevel_"+Application.loadedLevel,-1) < 0)
		{
			isRandomLevel = true;
		}
		else
		{
			int positionDataByLevel = ObscuredPrefs.GetInt("secretLevel_"+Application.loadedLevel,-1);
			if(positionDataByLevel>= 0)
			{
				currentSecretLevelOrder = positionDataByLevel;
			}else
			{
				// Only a level without a saved slot will claim the next one, in
				// SaveSecretLevelOrder on entry.
				needToSave = true;
			}
		}
	}
	void CheckSecretLevelOrder()
	{
		currentSecretLevelOrder = ObscuredPrefs.GetInt("SECRETLEVELORDER",currentSecretLevelOrder);
		if(currentSecretLevelOrder == secretLvlName.Length)
		{
			isRandomLevel = true;
		}
	}

	void SaveSecretLevelOrder()
	{
		// The per-level slot is written before the counter moves on, so this level keeps the index
		// it was given.
		ObscuredPrefs.SetInt("secretLevel_"+Application.loadedLevel,currentSecretLevelOrder);
		currentSecretLevelOrder ++;
	
		ObscuredPrefs.SetInt("SECRETLEVELORDER",currentSecretLevelOrder);
	}
	
	/// <summary>
	/// The iris starts at 1% scale, the reverse animation plays after 0.5 seconds, and the iris is
	/// hidden 1.25 seconds later.
	/// </summary>
	IEnumerator ReverseIris()
	{
		IrisShotEffect.SetActive(true);
		IrisShotEffect.transform.localScale = Vector3.one*.01f;
		yield return new WaitForSeconds(.5f);
		IrisShotEffect.GetComponent<Animation>().Play("anim_IrisShotScaleReverse");
		yield return new WaitForSeconds(1.25f);
		IrisShotEffect.SetActive(false);

		

	}
	void AnimateClose()
	{
		portalAnim.SetTrigger("TriggerIsClosing");
	}
	/// <summary>
	/// The scene load is requested about 1.75 seconds after entry: 0.3 seconds of closing, 0.2
	/// after the particles stop, then 1.25 for the iris.
	/// </summary>
	IEnumerator StartTeleportation()
	{
		portalAnim.SetTrigger("TriggerIsClosing");
		yield return new WaitForSeconds(0.3f);
		myParticleSystem.Stop();
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<BoxCollider2D>().enabled = false;
		IrisShotEffect.SetActive(true);
		IrisShotEffect.GetComponent<Animation>().Play("anim_IrisShotScale");
		yield return new WaitForSeconds(1.25f);
		Debug.Log("Secret Level here we go!");
		GameState.Instance.SendMessage("LoadLevelMinigame",secretLvlName[randomSecretLevelNumber]);
	}

	public void CheckIfPortalInGame()
	{

		// Without a portal, the chain particle effects and disco ball play, but only when the pie
		// intro is not running; each effect is skipped if its object is not found.
		if(!isPortalInGame)
		{
			
			if(!PUsUIPieIntro.Instance.isPUsUIIntro)
			{

				GameObject PEffect01 = GameObject.Find("ChainingParticleEffect01");
				if(PEffect01)
				{
					ParticleSystem PEffectParticles01 = PEffect01.GetComponent<ParticleSystem>();
					PEffectParticles01.Play();
					PEffectParticles01.GetComponent<AudioSource>().Play();

				}

				GameObject PEffect02 = GameObject.Find("ChainingParticleEffect02");
				if(PEffect02)
				{

					ParticleSystem PEffectParticles02 = PEffect02.GetComponent<ParticleSystem>();
					PEffectParticles02.Play();
				}

				DiscoBall discoball = FindObjectOfType(typeof(DiscoBall)) as DiscoBall;
				if(discoball)
				{
					discoball.StartDiscoBall();
				}

			}


		}else
		{
			// With a portal, its particles start and the scene's PortalFlashingEffect begins
			// flashing.
			myParticleSystem.Play();
			PortalFlashingEffect portalFlash = FindObjectOfType(typeof(PortalFlashingEffect)) as PortalFlashingEffect;
			portalFlash.StartPortalFlashEffect();
		}	
	}

	public void DeactivateTrigger()
	{
		GetComponent<Collider2D>().enabled = false;
	}
	
	/// <summary>
	/// Hiding also switches off the trigger, so a hidden portal cannot be entered.
	/// </summary>
	public void HidePortal()
	{
		GetComponent<Renderer>().enabled=false;
		DeactivateTrigger();
	}
}
