/*
 * Menu button handlers that each load a scene. Every public button method passes a scene-name
 * field set in the inspector to DoLevelLoad, which sends a LoadLevel message to this GameObject.
 * ContinueBTN first generates a new user ID. AgeRangeToStory instead plays a scale-down animation
 * and loads the story scene directly. A tappable bunny face swaps between normal and happy images
 * and shows an angry face for one second on the fifth tap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	// Script that control the different levels in the game

	public string storylvl;
    public string lvlMenu;
    public string settingsMenu;
    
    public Image BunnyFace;
    public Image happyBunnyFace;
    public Image angryBunnyFace;
    /// <summary>
    /// Counts taps on the normal face since the last angry display. Only angryFace resets it.
    /// </summary>
    private int tapCount = 0;


	/// <summary>
	/// Scene names for the level buttons. Each cr_lvlN passes levelNN, zero-padded below 10, to
	/// DoLevelLoad.
	/// </summary>
	public string level01;
    public string level02;
    public string level03;
    public string level04;
	public string level05;
    public string level06;
    public string level07;
    public string level08;
    public string level09;
    public string level10;
    public string level11;
    public string level12;
    public string level13;
    public string level14;
    public string level15;
    public string level16;
    public string level17;
    public string level18;
    public string level19;
    public string level20;
    public string level21;
    public string level22;
    public string level23;
    public string level24;
    public string level25;
    public string level26;
    public string level27;
    public string level28;
    public string level29;
    public string level30;
    public string level31;
    public string level32;
    public string level33;
    public string level34;
    public string level35;
    public string level36;
    public string level37;
    public string level38;
    public string level39;
    public string level40;
    public string level41;
    public string level42;
    
    /// <summary>
    /// Scene names for the mini-game buttons, loaded the same way by cr_MG01 to cr_MG09.
    /// </summary>
    public string MG01;
    public string MG02;
    public string MG03;
    public string MG04;
    public string MG05;
    public string MG06;
    public string MG07;
    public string MG08;
    public string MG09;

	Animator panelsAnim;
	
	// Use this for initialization
	void Start(){
	    // These null checks make the face images optional only at startup. The tap handlers and
	    // angryFace need every face image assigned.
	    if(BunnyFace != null){
		    BunnyFace.gameObject.SetActive(true);
        }
        if (happyBunnyFace != null){
		    happyBunnyFace.gameObject.SetActive(false);
		}
	}




	void OnEnable(){
		// Resets this obscured preference to false every time the component is enabled.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("PIEANIMDONE", false);
	}

	public void StartGameBTN(){
        DoLevelLoad(storylvl);
	}
	
	public void SettingsMenu(){
		DoLevelLoad(settingsMenu);
	}
	
	public void ContinueBTN(){
        // The new ID is generated before the level-select load is requested.
        GameState.GenerateNewUserID();
		DoLevelLoad(lvlMenu);
	}
	
	public void cr_lvl1(){
		DoLevelLoad(level01);
	}
	
	public void cr_lvl2(){
		DoLevelLoad(level02);
	}
	
	public void cr_lvl3(){
		DoLevelLoad(level03);
	}
	
	public void cr_lvl4(){
		DoLevelLoad(level04);
	}
	
	public void cr_lvl5(){
		DoLevelLoad(level05);
	}
	
	public void cr_lvl6(){
		DoLevelLoad(level06);
	}
	
	public void cr_lvl7(){
		DoLevelLoad(level07);
	}
	
	public void cr_lvl8(){
		DoLevelLoad(level08);
	}
	
	public void cr_lvl9(){
		DoLevelLoad(level09);
	}
	
	public void cr_lvl10(){
		DoLevelLoad(level10);
	}

  	public void cr_lvl11(){
		DoLevelLoad(level11);
	}
	
	public void cr_lvl12(){
		DoLevelLoad(level12);
	}
	
	public void cr_lvl13(){
		DoLevelLoad(level13);
	}
	
	public void cr_lvl14(){
		DoLevelLoad(level14);
	}
	
	public void cr_lvl15(){
		DoLevelLoad(level15);
	}
	
	public void cr_lvl16(){
		DoLevelLoad(level16);
	}
	
	public void cr_lvl17(){
		DoLevelLoad(level17);
	}
	
	public void cr_lvl18(){
		DoLevelLoad(level18);
	}
	
	public void cr_lvl19(){
		DoLevelLoad(level19);
	}
	
	public void cr_lvl20(){
		DoLevelLoad(level20);
	}

	public void cr_lvl21(){
		DoLevelLoad(level21);
	}
	
	public void cr_lvl22(){
		DoLevelLoad(level22);
	}
	
	public void cr_lvl23(){
		DoLevelLoad(level23);
	}
	
	public void cr_lvl24(){
		DoLevelLoad(level24);
	}
	
	public void cr_lvl25(){
		DoLevelLoad(level25);
	}
	
	public void cr_lvl26(){
		DoLevelLoad(level26);
	}
	
	public void cr_lvl27(){
		DoLevelLoad(level27);
	}
	
	public void cr_lvl28(){
		DoLevelLoad(level28);
	}
	
	public void cr_lvl29(){
		DoLevelLoad(level29);
	}
	
	public void cr_lvl30(){
		DoLevelLoad(level30);
	}
	
	public void cr_lvl31(){
		DoLevelLoad(level31);
	}
	
	public void cr_lvl32(){
		DoLevelLoad(level32);
	}
	
	public void cr_lvl33(){
		DoLevelLoad(level33);
	}
	
	public void cr_lvl34(){
		DoLevelLoad(level34);
	}
	
	public void cr_lvl35(){
		DoLevelLoad(level35);
	}
	
	public void cr_lvl36(){
		DoLevelLoad(level36);
	}
	
	public void cr_lvl37(){
		DoLevelLoad(level37);
	}
	
	public void cr_lvl38(){
		DoLevelLoad(level38);
	}
	
	public void cr_lvl39(){
		DoLevelLoad(level39);
	}
	
	public void cr_lvl40(){
		DoLevelLoad(level40);
	}

	public void cr_lvl41(){
		DoLevelLoad(level41);
	}
	
	public void cr_lvl42(){
		DoLevelLoad(level42);
	}
	
	//mini games buttons1
	public void cr_MG01 (){
        DoLevelLoad(MG01);
    }
    public void cr_MG02 (){
	    DoLevelLoad(MG02);
    }
    public void cr_MG03 (){
	    DoLevelLoad(MG03);
    }
    public void cr_MG04 (){
	    DoLevelLoad(MG04);
    }
    public void cr_MG05 (){
	    DoLevelLoad(MG05);
    }
    public void cr_MG06 (){
	    DoLevelLoad(MG06);
    }
    public void cr_MG07 (){
	    DoLevelLoad(MG07);
    }
    public void cr_MG08 (){
	    DoLevelLoad(MG08);
    }
    public void cr_MG09 (){
	    DoLevelLoad(MG09);
    }
    
    
    public void tapBunnyFace(){
        happyBunnyFace.gameObject.SetActive(true);
        Debug.Log("DOOOEEETTT");
        BunnyFace.gameObject.SetActive(false);
        tapCount++;
        // Exactly the fifth tap since the last reset starts the angry display. Further taps during
        // its one second keep counting until the count resets to zero.
        if (tapCount == 5){
            StartCoroutine(angryFace());
        }
    }
    
    public void tapHAPPYBunnyFace (){
        happyBunnyFace.gameObject.SetActive(false);
        BunnyFace.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Hides both other faces and shows the angry one for 1 s. It then resets the count and shows
    /// the normal face again.
    /// </summary>
    IEnumerator angryFace () {
        happyBunnyFace.gameObject.SetActive(false);
        BunnyFace.gameObject.SetActive(false);
        angryBunnyFace.gameObject.SetActive(true);
        yield return new WaitForSeconds (1);
        tapCount = 0;
        angryBunnyFace.gameObject.SetActive(false);
        BunnyFace.gameObject.SetActive(true);
    }
    void DoLevelLoad(string level){
	    // SendMessage needs a LoadLevel receiver on this GameObject. If no script there has one,
	    // Unity logs an error and no load happens.
	    SendMessage("LoadLevel", level);
	    print(level);
    }

    public void AgeRangeToStory(){
        StartCoroutine(AgeToStory());
    }
    
    /// <summary>
    /// Waits 0.75 s for the AgeRange panel's scale-down, then loads Scene__Story directly,
    /// bypassing DoLevelLoad. The panel must exist and be active, or GameObject.Find returns null
    /// and the coroutine throws.
    /// </summary>
    IEnumerator AgeToStory(){
        GameObject myAgeRangePanel = GameObject.Find("AgeRange");
        myAgeRangePanel.GetComponent<Animation>().Play("anim_AgeRangeScaleDown"); 
        yield return new WaitForSeconds(0.75f);

        Application.LoadLevel("Scene__Story");
    }
}
