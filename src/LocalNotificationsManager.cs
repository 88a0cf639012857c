/*
 * Schedules Android reminder notifications through a Java plugin class at start. It reads whether
 * the game was finished from protected prefs to choose the text. It then cancels pending reminders
 * and schedules one for each entry in intervals, counted in days. Notification ids are a fixed
 * base plus the interval, so cancel and schedule use the same ids on each launch.
 */
using UnityEngine;

public class LocalNotificationsManager : MonoBehaviour
{

    private bool gameComplete;
    /// <summary>
    /// Days from launch. Each value also forms a notification id, so duplicate values share one id.
    /// </summary>
    public int[] intervals = new int[] { 1, 7, 30 };
    public string notificationTitle = "Help!";
    public string notificationBody = "Hey, the bunnies need your help escaping the evil Ring Master!";
    public string gameCompletedTitle = "Come and play!";
    public string gameCompletedBody = "Hey, come and improve your scores on the secret levels!";

    private string icon_name = "ic_stat_bunnyface_gui_happy_copy";

	// Use this for initialization
	void Start ()
	{
	    gameComplete = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("game_finished") == 1;
        // Cancelling first clears reminders from a previous launch before new ones with the same
        // ids are set.
        CancelPendingNotifications();
        for (var i = 0; i < intervals.Length; i++)
            ScheduleNotification(intervals[i]);
	}

    private void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        var notificationIntent = new AndroidJavaClass("net.agasper.unitynotification.UnityNotificationManager");
        if (notificationIntent != null)
            notificationIntent.CallStatic("SetNotification", id, "com.unity3d.player.UnityPlayerActivity", delay*1000, title, message, message, (sound) ? 1 : 0, (vibrate) ? 1 : 0, (lights) ? 1 : 0, "app_icon", icon_name, 11167436);
    }

    private void ScheduleNotification(int delayDays)
    {
        string title;
        string message;
        if (!gameComplete)
        {
            title = notificationTitle;
            message = notificationBody;
        }
        else
        {
            title = gameCompletedTitle;
            message = gameCompletedBody;
        }
        // Example: 7 days gives id 10241 and a delay of 604800 seconds.
        SendNotification(10234 + delayDays, delayDays * 86400, title, message, Color.white);
    }

    private void CancelPendingNotifications()
    {
        var notificationIntent = new AndroidJavaClass("net.agasper.unitynotification.UnityNotificationManager");
        if (notificationIntent != null)
        {
            for (var i = 0; i < intervals.Length; i++)
                notificationIntent.CallStatic("CancelNotification", 10234 + intervals[i]);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

}
