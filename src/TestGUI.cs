/*
 * Draws one on-screen button, and each click calls a static Java sendNotification method with
 * three strings and 5.
 */
using UnityEngine;

public class TestGUI : MonoBehaviour
{
    void OnGUI()
    {
        if (GUI.Button(new Rect(5, 5, 300, 100), "Send Notification in 5 seconds"))
        {

            AndroidJavaObject notificationManager = new AndroidJavaObject("net.agasper.unitynotification.UnityNotificationManager");
            notificationManager.CallStatic("sendNotification", new object[4] { "Test Name", "Test Title", "Test Label", 5 });
        }
    }
}
