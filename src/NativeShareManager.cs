/*
 * Captures a screenshot and hands it, with a text message, to Android's share sheet. Share sets a
 * busy flag, deletes any earlier capture, starts a new capture and launches delayedShare. That
 * coroutine polls until the file exists and then calls ShareScreenshot, which builds the send
 * intent and ends in setOnDone, clearing the flag and hiding the share UI.
 */
using UnityEngine;
using System.IO;
using System.Collections;


public class NativeShareManager : MonoBehaviour {
	public string ScreenshotName = "screenshot.png";

	public string subject;
	public string ShareMessage;
	public string url;

	/// <summary>
	/// Set in Share and cleared only in setOnDone, so taps during a share are ignored.
	/// </summary>
	bool isProcessing = false;	// TO PREVENT MULTIPLE SIMULTANEOUS CLICKS


	public GameObject shareTextParent;



	public void ShareScreenshotWithText(){
        


    }

	void setOnDone(){
		stopLoading ();
		// Clearing the flag here is what lets Share run again.
		isProcessing = false;

		shareTextParent.SetActive (false);
	}

	public void Share(){

		if (!isProcessing) {
			isProcessing = true;
			SocialAchievementSystem socialAchievement = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
			socialAchievement.SendMessage("UnlockShareGameAchievement");

			showLoading ();

			// The stale file must be removed first, or delayedShare would find it at once and
			// share the old image.
			if (File.Exists (Application.persistentDataPath + "/" + ScreenshotName)) {
				Debug.Log ("old file found .. deleting");
				File.Delete (Application.persistentDataPath + "/" + ScreenshotName);
			} else {

				Debug.Log ("No old file found");
			}

			ScreenCapture.CaptureScreenshot (ScreenshotName);

			StartCoroutine ("delayedShare");
		}
	}

	IEnumerator delayedShare ()
	{
		// Polls every 0.05 seconds, with no time limit, until the capture is on disk.
		while (!File.Exists (Application.persistentDataPath + "/" + ScreenshotName)) {
            Debug.Log("No file found");
		    yield return new WaitForSeconds (0.05f);

		}


		showsharingScreen ();
	}





	private void showsharingScreen(){

        Debug.Log("*** file found");
		ShareScreenshot ();

	}

    public void ShareScreenshot()
    {
        string destination = Application.persistentDataPath + "/" + ScreenshotName;

        // In the editor no intent is sent, but setOnDone still runs so the busy flag resets.
        if (!Application.isEditor)
        {

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // Wraps the intent in a chooser so the user picks the target app.
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "YO! I Love Who Lurks!");
            currentActivity.Call("startActivity", jChooser);
        }

        setOnDone();

    }



	public void showLoading(){
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
	}
	public void stopLoading(){
		Handheld.StopActivityIndicator ();

	}
    







}
