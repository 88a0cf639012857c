/*
 * Reacts to a final score by playing one of four crowd sounds and showing matching bunny and
 * ribbon images. Three inspector thresholds split scores into four bands, and each band includes
 * its lower bound. Both methods use the same bands, so the thresholds must be in ascending order
 * for every band to be reachable. ShowCrowdReaction sets the clip on the attached AudioSource,
 * plays it, then sets the pose.
 */
using UnityEngine;

public class CrowdReaction : MonoBehaviour {

	public AudioClip crowdBoo, crowdSmallApplause, crowdMediumApplause, crowdBigApplause;

	public int miniSmallCrownPoints;
	public int miniMediumCrownPoints;
	public int miniBigCrownPoints;

	public GameObject bunnyLowScoreImage;
	public GameObject bunnyStandardScoreImage;
	public GameObject bunnyHighScoreImage;
	public GameObject ribbonLowScoreImage;
	public GameObject ribbonStandardScoreImage;
	public GameObject ribbonHighScoreImage;


	void ShowCrowdReaction(int scoreResult){

		// Example with thresholds 100, 200 and 300: a score of 99 boos, 150 gets small applause,
		// 250 gets medium applause, and 300 or more gets big applause.
		if (scoreResult < miniSmallCrownPoints ) {
			GetComponent<AudioSource>().clip = crowdBoo;
		}
		else if (scoreResult >= miniSmallCrownPoints && scoreResult < miniMediumCrownPoints )
		{
			GetComponent<AudioSource>().clip = crowdSmallApplause;
		}else if (scoreResult >= miniMediumCrownPoints && scoreResult < miniBigCrownPoints )
		{
			GetComponent<AudioSource>().clip = crowdMediumApplause;
		}else if (scoreResult >= miniBigCrownPoints )
		{
			GetComponent<AudioSource>().clip = crowdBigApplause;
		}

		// Play starts the source with whichever clip was just assigned.
		GetComponent<AudioSource> ().Play ();

		SetWinScreenBunnyPose (scoreResult);
	}

	void SetWinScreenBunnyPose(int scoreResult){
		if (scoreResult < miniSmallCrownPoints) {
			bunnyLowScoreImage.SetActive (true);
			ribbonLowScoreImage.SetActive (true);
			bunnyStandardScoreImage.SetActive (false);
			ribbonStandardScoreImage.SetActive (false);
			bunnyHighScoreImage.SetActive (false);
			ribbonHighScoreImage.SetActive (false);
		} else if (scoreResult >= miniSmallCrownPoints && scoreResult < miniMediumCrownPoints) {
			bunnyLowScoreImage.SetActive (false);
			ribbonLowScoreImage.SetActive (false);
			bunnyStandardScoreImage.SetActive (true);
			ribbonStandardScoreImage.SetActive (true);
			bunnyHighScoreImage.SetActive (false);
			ribbonHighScoreImage.SetActive (false);
		} else if (scoreResult >= miniMediumCrownPoints && scoreResult < miniBigCrownPoints) {
			bunnyLowScoreImage.SetActive (false);
			ribbonLowScoreImage.SetActive (false);
			bunnyStandardScoreImage.SetActive (true);
			ribbonStandardScoreImage.SetActive (true);
			bunnyHighScoreImage.SetActive (false);
			ribbonHighScoreImage.SetActive (false);
		} else if (scoreResult >= miniBigCrownPoints) {
			bunnyLowScoreImage.SetActive (false);
			ribbonLowScoreImage.SetActive (false);
			bunnyStandardScoreImage.SetActive (false);
			ribbonStandardScoreImage.SetActive (false);
			bunnyHighScoreImage.SetActive (true);
			ribbonHighScoreImage.SetActive (true);
		}
	}
}
