// Scene_EmptyLoading: the empty scene every load through LoadingManager passes. Its work is done
// by the loading screen that lives on from the scene before (LoadingImage.OnLevelWasLoaded sends
// the run on to the scene it was told); the scene itself only has the camera with LoadingScreen.
// The music carries on (MusicManager skips this scene), so there is no MusicSpawner here.
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		public static void EmptyLoading()
		{
			Persistent.Ensure();
			Camera cam = Prefabs.MainCamera(false);
			Build.Add<LoadingScreen>(cam.gameObject);
		}
	}
}
