// Scene__LevelsMenu, enough to arrive: the camera with the scene's MusicSpawner, and the UIManager
// object with its LoadingManager (which the level buttons send "LoadLevel"); the menu itself (level
// buttons, scores, settings) is LevelsMenuContent's.
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		public static void LevelsMenu()
		{
			Persistent.Ensure();
			Prefabs.MainCamera(true);
			GameObject canvas = Build.Obj("Canvas");
			GameObject uiManagerObject = Build.Obj("UIManager", canvas);
			UIManager uiManager = Build.Add<UIManager>(uiManagerObject);
			uiManager.lvlMenu = "Scene__LevelsMenu";
			uiManager.storylvl = "Scene__Story";
			uiManager.MG01 = BuildList.MiniGameName(1);
			uiManager.MG02 = BuildList.MiniGameName(2);
			uiManager.MG03 = BuildList.MiniGameName(3);
			uiManager.MG04 = BuildList.MiniGameName(4);
			uiManager.MG05 = BuildList.MiniGameName(5);
			uiManager.MG06 = BuildList.MiniGameName(6);
			uiManager.MG07 = BuildList.MiniGameName(7);
			uiManager.MG08 = BuildList.MiniGameName(8);
			uiManager.MG09 = BuildList.MiniGameName(9);
			Prefabs.AddLoadingManager(uiManagerObject);
			LevelsMenuContent.Build(canvas, uiManager);
			MenuServices.Build(canvas);
		}
	}
}
