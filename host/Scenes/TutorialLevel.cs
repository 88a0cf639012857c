using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	/// <summary>
	/// Issue 7: the tutorials inside the first levels, at the indexes their scripts name, built on the
	/// ordinary level (LevelScene.Build). Every one has the TutorialManager (its tap circle and index
	/// finger, isTutorialActive on) and the level's hint under "TutorialLevel" (GameState's
	/// myTutorialLevel, hidden by its restore).
	/// - 1: the tap-the-hat hint (TutHats01); the tutorial intro panel (UIManager_TutorialIntro, its
	///   close button); Level0102CircusIntro (circus level 1) picks the HUD intro (the panel's LevelIntro
	///   leaves it to it); the hat's first spawn completes the tutorial (TutorialCompleteOnSpawn); the
	///   popups of the spawner (a tap past the hat's bunnies) and of the goal (a bunny short of the goal).
	/// - 2: the tap-the-wall hint (TutDangerWalls02) and a wall spot (ClickSpawner, x 1.8) before the
	///   fire trap: the wall turns the bunnies to the goal, and its spawn completes the tutorial
	///   (TutorialCompleteOnWallSpawn on GameState, which ClickSpawner tells).
	/// - 3: the wall-building demo (TutDangerWalls03) with its popup; Level0102CircusIntro (circus
	///   level 3) leaves the ordinary HUD intro. The treats (TreatsLevel's parts): the order tutorial
	///   (PlayOrderTutAnim, "anim_PickUpOrder") holds the three treats of the sequence (Cherry x 1.5,
	///   Strawberry x 3, Blueberry x -1) until it ends; the HUD intro's end starts it
	///   (LevelIntro.PlayLevelThreeAnim). A fourth treat (Lollipop x -2.2, not in the sequence, caught
	///   after it) brings the treat count to 4: the flashing sweets hint (TutPickUpsChaining03).
	/// - 5: TreatsLevel's key and caged animals (Cherry, Key, Strawberry, cage x -2.2): the key's popup
	///   (ActionTutorial) and the arrows of TutCagedAnimals05, on the key, then on the cage.
	/// Each popup (ActionTutorial) has a close button "Button_Close" in its panel.
	/// </summary>
	public static class TutorialLevel
	{
		public const int Hats = 1;
		public const int Walls = 2;
		public const int WallsDemo = 3;
		public const int CagedAnimals = 5;
		public static readonly Vector3 WallSpotPoint = new Vector3(1.8f, 0f, 0f);
		public static readonly SequentialPickup.Type[] OrderSequence = { SequentialPickup.Type.Cherry, SequentialPickup.Type.Strawberry, SequentialPickup.Type.Blueberry };

		public static bool Has(int index)
		{
			return index == Hats || index == Walls || index == WallsDemo || index == CagedAnimals;
		}

		public static void Build(int index)
		{
			LevelScene.Build(index);
			if (index == WallsDemo) TreatsLevel.AddTreats(index, OrderSequence, false);
			if (index == CagedAnimals) TreatsLevel.AddTreats(index, TreatsLevel.TargetSequence(index), true);
			GameObject canvas = GameObject.Find("Canvas_InGame");
			GameObject gameStateObject = GameObject.Find("GameState");
			GameState gameState = gameStateObject.GetComponent<GameState>();
			// LevelIntro plays the game panel's intro itself (or not): it does not start on its own.
			GameObject.Find("Canvas_InGame/Panel_Game").GetComponent<Animation>().playAutomatically = false;

			// ---- The tutorial manager: its hint sprites ----
			TutorialManager manager = GameHost.Build.Add<TutorialManager>(GameHost.Build.Obj("TutorialManager"));
			manager.isTutorialActive = true;
			manager.tapCircleSprite = GameHost.Build.Hidden(GameHost.Build.Obj("TapCircle"));
			manager.tapCircleSprite.transform.position = LevelScene.HatPoint;
			GameHost.Build.Clip(manager.tapCircleSprite, "anim_TUT_TapCircleScale_01", 1f);
			manager.indexFingerSprite = GameHost.Build.Hidden(GameHost.Build.Obj("IndexFinger"));
			GameHost.Build.Clip(manager.indexFingerSprite, "anim_TUT_IFTapHat_01", 1f);
			GameHost.Build.Clip(manager.indexFingerSprite, "anim_TUT_IFTapWall_01", 1f);

			GameObject tutorial = GameHost.Build.Obj("TutorialLevel");
			gameState.isTutorialLevel = true;
			gameState.myTutorialLevel = tutorial;

			if (index == Hats)
			{
				TutHats01 hats = GameHost.Build.Add<TutHats01>(GameHost.Build.Obj("TutHats01", tutorial));
				hats.justStart = manager.isTutorialActive;

				GameObject introPanel = GameHost.Build.Obj("Panel_TutorialIntro", canvas);
				GameHost.Build.Text("Text_TutorialIntro", introPanel, "Tap the hat to let the bunnies out!");
				UIManager_TutorialIntro intro = GameHost.Build.Add<UIManager_TutorialIntro>(GameHost.Build.Obj("UIManager_TutorialIntro", canvas));
				GameHost.Build.Button("Button_TutorialIntroClose", introPanel, intro.HideTutorialIntro);

				// The circus intro, not the panel's own flags, picks the HUD intro here.
				GameObject.Find("Canvas_InGame/Panel_Game").GetComponent<LevelIntro>().isNoPickUpUI = false;
				GameHost.Build.Add<Level0102CircusIntro>(GameHost.Build.Obj("CircusIntro")).isCircusLevel01 = true;

				GameObject spawnHat = GameObject.Find("SpawnHat");
				GameHost.Build.Add<TutorialCompleteOnSpawn>(spawnHat);
				spawnHat.GetComponent<Spawner>().actionTutorial = Popup(canvas, "Popup_CoolDown", "Three bunnies at a time!");
				GameObject.Find("GoalHat").GetComponent<Goal>().actionTutorial = Popup(canvas, "Popup_Goal", "More bunnies are needed in the hat!");
			}
			else if (index == Walls)
			{
				TutDangerWalls02 walls = GameHost.Build.Add<TutDangerWalls02>(GameHost.Build.Obj("TutDangerWalls02", tutorial));
				walls.thingsToHide = new GameObject[] { GameHost.Build.Obj("TapWallHint", tutorial) };
				walls.thingsToHide[0].transform.position = WallSpotPoint;

				GameObject wall = GameHost.Build.Obj("TutWall");
				wall.layer = LayerMask.NameToLayer("Ground");
				BoxCollider2D wallBox = wall.AddComponent<BoxCollider2D>();
				wallBox.size = new Vector2(0.5f, 3f);
				wall.AddComponent<SubtractWallOnDestroy>();
				GameObject spot = GameHost.Build.Obj("WallSpot");
				spot.transform.position = WallSpotPoint;
				BoxCollider2D spotBox = spot.AddComponent<BoxCollider2D>();
				spotBox.size = new Vector2(0.6f, 1f);
				spotBox.isTrigger = true;
				GameHost.Build.Add<ClickSpawner>(spot).wallTemplate = GameHost.Build.Prefab(wall).transform;
				GameHost.Build.Add<TutorialCompleteOnWallSpawn>(gameStateObject);
			}
			else if (index == CagedAnimals)
			{
				TutCagedAnimals05 caged = GameHost.Build.Add<TutCagedAnimals05>(GameHost.Build.Obj("TutCagedAnimals05", tutorial));
				GameObject key = GameObject.Find("Key");
				caged.keyArrow = GameHost.Build.Obj("KeyArrow", tutorial);
				caged.keyArrow.transform.position = key.transform.position + Vector3.up;
				caged.cageArrow = GameHost.Build.Hidden(GameHost.Build.Obj("CageArrow", tutorial));
				caged.cageArrow.transform.position = GameObject.Find("CagedAnimals").transform.position + Vector3.up;
				key.GetComponent<Key>().actionTutorial = Popup(canvas, "Popup_Key", "The key opens the cage: free the animals!");
			}
			else
			{
				GameObject demo = GameHost.Build.Obj("TutDangerWalls03", tutorial);
				TutDangerWalls03 walls = GameHost.Build.Add<TutDangerWalls03>(demo);
				walls.wallArtOne = Hidden(demo, "WallArtOne", "anim_WallAppear02");
				walls.wallArtTwo = Hidden(demo, "WallArtTwo", "anim_WallAppear02");
				walls.tapBlinksOne = new GameObject[] { Hidden(demo, "TapBlinkOne", "anim_BlinkEffect02") };
				walls.tapBlinksTwo = new GameObject[] { Hidden(demo, "TapBlinkTwo", "anim_BlinkEffect02") };
				walls.indexFinger = GameHost.Build.Obj("DemoFinger", demo);
				GameHost.Build.Clip(walls.indexFinger, "anim_TUT_IFTapWall_02", 1f);
				walls.waitTimeBeforeStart = 1f;
				walls.actionTutorial = Popup(canvas, "Popup_Walls", "Tap to build a wall!");
				GameHost.Build.Add<Level0102CircusIntro>(GameHost.Build.Obj("CircusIntro")).isCircusLevel03 = true;

				// The treat-order tutorial, started by the end of the HUD intro; its end releases the treats.
				GameObject order = GameHost.Build.Obj("PickUpOrderTutorial", canvas);
				GameHost.Build.Clip(order, "anim_PickUpOrder", 2f, (2f, "CompleteAnimation"));
				PlayOrderTutAnim orderTutorial = GameHost.Build.Add<PlayOrderTutAnim>(order);
				orderTutorial.isLevelThree = true;
				orderTutorial.pu1 = OrderTreat("Cherry", 0, 1.5f);
				orderTutorial.pu2 = OrderTreat("Strawberry", 1, 3f);
				orderTutorial.pu3 = OrderTreat("Blueberry", 2, -1f);
				LevelIntro levelIntro = GameObject.Find("Canvas_InGame/Panel_Game").GetComponent<LevelIntro>();
				levelIntro.levelThreeScript = orderTutorial;
				levelIntro.isLevelThree = true;
				levelIntro.GetComponent<Animation>().AddPlaceholderClip("anim_UILevelIntro", 1f, (1f, "PlayLevelThreeAnim"));

				TreatsLevel.Treat("Lollipop", SequentialPickup.Type.Lollipop, -2.2f);
				TutPickUpsChaining03 chaining = GameHost.Build.Add<TutPickUpsChaining03>(GameHost.Build.Obj("TutPickUpsChaining03", tutorial));
				chaining.flashingSweets = GameHost.Build.Hidden(GameHost.Build.Obj("FlashingSweets", tutorial));
			}
		}

		/// <summary>A treat of the order sequence, held until the order tutorial releases it.</summary>
		static Pickup OrderTreat(string name, int place, float x)
		{
			Pickup pickup = TreatsLevel.Treat(name, OrderSequence[place], x).GetComponent<Pickup>();
			pickup.isLevelThree = true;
			return pickup;
		}

		static GameObject Hidden(GameObject parent, string name, string clip)
		{
			GameObject go = GameHost.Build.Hidden(GameHost.Build.Obj(name, parent));
			GameHost.Build.Clip(go, clip, 0.5f);
			return go;
		}

		/// <summary>An in-level popup: its hidden panel (name "Panel") with a text and the close button.</summary>
		static ActionTutorial Popup(GameObject canvas, string name, string text)
		{
			GameObject popup = GameHost.Build.Obj(name, canvas);
			ActionTutorial tutorial = GameHost.Build.Add<ActionTutorial>(popup);
			tutorial.panel = GameHost.Build.Hidden(GameHost.Build.Obj("Panel", popup));
			GameHost.Build.Text("Text", tutorial.panel, text);
			GameHost.Build.Button("Button_Close", tutorial.panel, tutorial.Close);
			return tutorial;
		}
	}
}
