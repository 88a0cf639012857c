/*
 * Reads configured keys from Unity Remote Settings. Start subscribes GotRemoteSettings to
 * RemoteSettings.Updated. On each update, every entry flagged isString gets its string value
 * (default "Null") split on commas into value. Listeners of the static OnRemoteSettings event are
 * then notified, and the first value of the first entry sets AdsManager's CanShowAds only when it
 * equals "True". Finally, HasRecievedRemoteSettings is set.
 */
using UnityEngine;

[System.Serializable]	
public class RemoteDataType
{
	public string Key;
	public bool isString;
	public bool isBool;
	public bool isInt;
	public bool IsFloat;

	[Header("RunTime")]
	public string[] value;
}

public class RemoteSettingManager : MonoBehaviour {

	public delegate void RemoteSettingsAction();

	public static event RemoteSettingsAction OnRemoteSettings;

	public RemoteDataType[] _RemoteSettings;

	public bool HasRecievedRemoteSettings;

	// Use this for initialization
	void Start () {

		RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(GotRemoteSettings);
	}

	void GotRemoteSettings()
	{
		for(int i = 0; i< _RemoteSettings.Length; i++)
		{
			if(_RemoteSettings[i].isString)
			{
				_RemoteSettings[i].value = RemoteSettings.GetString(_RemoteSettings[i].Key,"Null").Split(',');
			}

			else if(_RemoteSettings[i].isInt)
			{

			}
		}

		if(OnRemoteSettings != null)
		{
			OnRemoteSettings();
		}


        if (_RemoteSettings[0].value[0].Equals("True"))
            AdsManager.instance.CanShowAds = true;
        else
            AdsManager.instance.CanShowAds = false;


		HasRecievedRemoteSettings =true;
	}
}
