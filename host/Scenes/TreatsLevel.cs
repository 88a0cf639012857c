using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	/// <summary>
	/// Levels with treats (issue 5), built on the ordinary level (LevelScene.Build) with the parts
	/// the treats, the key, the caged animals and the portal need.
	///
	/// The bunny leaves the hat (x 0) to the right, turns at the wall (x 4.5) and walks left into
	/// the goal hat (x -3.5), as in the ordinary odd level. On its way:
	/// - level 14 (PortalLevel): the target sequence is Cherry, Key, Strawberry. The cherry (x 1.5)
	///   and the key (x 3) are caught on the way right, the strawberry (x -1) on the way back, then
	///   the caged animals (x -2.2) are freed. The whole sequence shows the portal (x 2.2, on the way
	///   right), which the next bunny enters: the secret mini games are Sc_MG_01..07. A ring master
	///   object (hidden danger, far off the path) lets a run show that its effect comes back.
	/// - level 15 (WrongTreatLevel): the target sequence is Cherry, Strawberry, but a lollipop (x 3,
	///   not in the sequence) is caught second: the chain breaks (the pie's wrong-order notice, and
	///   the goal's failed-sequence popup). No key, no cage, no portal.
	/// - level 16 (KeyLevel): level 14 without the portal and the ring master: the treats, the key
	///   and the caged animals, played to the win screen.
	///
	/// What the treat scripts reach by message sits on the GameState object (SequentialPickup sends
	/// "OnPickupCaught" to GameState, PickupManager sends "OnPickupSequenceCompleted" to its own
	/// object, GameState "OnTouchPortal", "OnReturnFromMinigame", "OnLevelComplete"): the
	/// PickupManager, the PortalController and SendAllBunniesToHat. The hats are named as the portal
	/// and ring master scripts look them up: "HatSpawner" and "HatGoal".
	/// </summary>
	public static class TreatsLevel
	{
		public const int PortalLevel = 14;
		public const int WrongTreatLevel = 15;
		public const int KeyLevel = 16;

		public static readonly Vector3 PortalPoint = new Vector3(2.2f, 0f, 0f);
		public const int SecretLevels = 7;

		public static bool Has(int index)
		{
			return index == PortalLevel || index == WrongTreatLevel || index == KeyLevel;
		}

		public static SequentialPickup.Type[] TargetSequence(int index)
		{
			if (index != WrongTreatLevel)
			{
				return new[] { SequentialPickup.Type.Cherry, SequentialPickup.Type.Key, SequentialPickup.Type.Strawberry };
			}
			return new[] { SequentialPickup.Type.Cherry, SequentialPickup.Type.Strawberry };
		}

		public static void Build(int index)
		{
			LevelScene.Build(index);
			AddTreats(index, TargetSequence(index), true);
		}

		/// <summary>
		/// The treat parts on a level LevelScene.Build has just built (the tutorials of levels 3 and 5
		/// reuse them): the pickup manager for the sequence, the pie, the popups, the win screen and,
		/// with placeTreats, the treats, key and cage of this index (else the caller places its own
		/// with Treat).
		/// </summary>
		public static void AddTreats(int index, SequentialPickup.Type[] sequence, bool placeTreats)
		{
			GameObject gameStateObject = GameObject.Find("GameState");
			GameObject canvas = GameObject.Find("Canvas_InGame");
			GameObject panelGame = GameObject.Find("Canvas_InGame/Panel_Game");
			GameObject winPanel = GameObject.Find("Canvas_InGame/Panel_Win-J");
			UIManager_inGame ui = canvas.GetComponent<UIManager_inGame>();
			GameObject spawnHat = GameObject.Find("SpawnHat");
			spawnHat.name = "HatSpawner";
			GameObject goalHat = GameObject.Find("GoalHat");
			goalHat.name = "HatGoal";
			spawnHat.GetComponent<Spawner>().objectTemplate.gameObject.AddComponent<ShrinkToPortal>();
			// The walk reaches the goal at every index here: the trap stands behind the wall.
			GameObject.Find("FireTrap").transform.position = new Vector3(7f, 0f, 0f);

			// ---- The pickup manager moves to the GameState object ----
			Object.DestroyImmediate(GameObject.Find("PickupManager"));
			PickupManager pickups = gameStateObject.AddComponent<PickupManager>();
			pickups.targetSequence = sequence;
			pickups.scalePU = 1f;
			pickups.scaleWinScreenPU = 1f;
			pickups.trailTime = 1f;
			pickups.pickupTrail = Prefab("PickupTrail");
			pickups.pickupTrailWinScreen = Prefab("PickupTrailWinScreen");
			pickups.aud_ChainOn = GameHost.Build.Sound("ChainOn");
			pickups.aud_ChainOn1 = GameHost.Build.Sound("ChainOn1");
			pickups.aud_ChainOnKey = GameHost.Build.Sound("ChainOnKey");
			pickups.aud_BreakChain = GameHost.Build.Sound("BreakChain");
			pickups.aud_BreakChain1 = GameHost.Build.Sound("BreakChain1");
			pickups.aud_BreakChain2 = GameHost.Build.Sound("BreakChain2");
			pickups.aud_ChainComplete = GameHost.Build.Sound("ChainComplete");
			pickups.blackberryIndicator = Indicator("Blackberry");
			pickups.blueberryIndicator = Indicator("Blueberry");
			pickups.cherryIndicator = Indicator("Cherry");
			pickups.raspberryIndicator = Indicator("Raspberry");
			pickups.strawberryIndicator = Indicator("Strawberry");
			pickups.lollipopIndicator = Indicator("Lollipop");
			pickups.bigLollipopIndicator = Indicator("BigLollipop");
			pickups.pinkCandyIndicator = Indicator("PinkCandy");
			pickups.redCandyIndicator = Indicator("RedCandy");
			pickups.caramelIndicator = Indicator("Caramel");
			pickups.keyIndicator = Indicator("Key");
			pickups.UIPickupContainer = panelGame.transform;
			ui.myPickupManager = pickups;
			gameStateObject.AddComponent<SendAllBunniesToHat>();
			PortalController portalController = gameStateObject.AddComponent<PortalController>();
			portalController.portalSpawnDelay = 2f;

			// ---- The HUD pie: a slice per treat of the sequence, the arrow, the intro and the disco ball ----
			GameObject puChain = GameObject.Find("Canvas_InGame/Panel_Game/PUChain");
			GameObject pie = Ui("PUPie-J", puChain);
			pie.AddComponent<Animator>();
			PUPieController pieController = pie.AddComponent<PUPieController>();
			pieController.slices = new GameObject[sequence.Length];
			pieController.angles = new float[sequence.Length];
			for (int i = 0; i < sequence.Length; i++)
			{
				GameObject slice = Ui("Slice" + i, pie);
				slice.AddComponent<ChildPlacer>();
				slice.AddComponent<SliceScale>().upScale = new Vector3(1.2f, 1.2f, 1f);
				pieController.slices[i] = slice;
				pieController.angles[i] = 360f - 360f * i / sequence.Length;
			}
			pieController.arrow = Ui("Arrow", pie);
			pieController.arrow.AddComponent<Arrow>();
			pieController.arrowBase = Ui("ArrowBase", pie);
			pieController.arrowBase.AddComponent<Image>();
			pickups.pickUpPieController = pieController;

			GameObject pieIntroObject = Ui("PUsUIPieIntro", canvas);
			pieIntroObject.AddComponent<AudioSource>();
			GameHost.Build.Clip(pieIntroObject, "anim_PickUpsUIIntro01", 1f);
			GameHost.Build.Clip(pieIntroObject, "anim_PickUpsUIIntro02", 1f);
			PUsUIPieIntro pieIntro = pieIntroObject.AddComponent<PUsUIPieIntro>();
			pieIntro.myPieNotice01 = GameHost.Build.Hidden(GameHost.Build.Text("txtRightOrder", pieIntroObject, "Right order!").gameObject);
			pieIntro.myPieNotice02 = GameHost.Build.Hidden(GameHost.Build.Text("txtWrongOrder", pieIntroObject, "Wrong order!").gameObject);
			pieIntro.dimLight = GameHost.Build.Hidden(Ui("DimLight", pieIntroObject));
			pieIntro.dimLight.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
			pieIntro.isPUsUIIntro = index == WrongTreatLevel;
			pieIntro.isPickUpChainCanBeBroken = index == WrongTreatLevel;
			pieIntro.fadeTime = 0.3f;
			pieIntro.finalAlpha = 0.7f;
			pieIntro.actionHoldUpTime = 0.5f;
			pieIntro.soundPUsChained = GameHost.Build.Sound("PUsChained");
			pieIntro.soundPUsBroken = GameHost.Build.Sound("PUsBroken");
			pieIntro.discoBall = MakeDiscoBall(canvas);
			GameObject chain1 = GameHost.Build.Obj("ChainingParticleEffect01", canvas);
			chain1.AddComponent<ParticleSystem>();
			chain1.AddComponent<AudioSource>().clip = GameHost.Build.Sound("ChainingEffect");
			GameHost.Build.Obj("ChainingParticleEffect02", canvas).AddComponent<ParticleSystem>();

			// ---- The treats, the key, the cage ----
			if (!placeTreats)
			{
			}
			else if (index != WrongTreatLevel)
			{
				Treat("Cherry", SequentialPickup.Type.Cherry, 1.5f);
				GameObject key = Treat("Key", SequentialPickup.Type.Key, 3f);
				key.tag = "Key";
				key.AddComponent<Key>();
				Treat("Strawberry", SequentialPickup.Type.Strawberry, -1f);
				MakeCage(-2.2f);
			}
			else
			{
				Treat("Cherry", SequentialPickup.Type.Cherry, 1.5f);
				Treat("Lollipop", SequentialPickup.Type.Lollipop, 3f);
				Treat("Strawberry", SequentialPickup.Type.Strawberry, -1f);
			}

			// ---- The goal's popup for a failed sequence ----
			GameObject failed = Ui("FailedSequencePopup", canvas);
			ActionTutorial failedPopup = failed.AddComponent<ActionTutorial>();
			failedPopup.panel = GameHost.Build.Hidden(Ui("Panel_FailedSequence", failed));
			GameHost.Build.Text("txtFailedSequence", failedPopup.panel, "The treats were not caught in order!");
			GameHost.Build.Button("Button_Close", failedPopup.panel, failedPopup.Close);
			goalHat.GetComponent<Goal>().actionTutorialForFailedSequence = failedPopup;

			// ---- The portal ----
			if (index == PortalLevel)
			{
				MakePortal(canvas);
				RingMasterHiddenDanger();
			}

			// ---- The win screen: the caught treats, the graded pie, the treat and animal rows ----
			MakeWinScreen(winPanel, sequence, ui, pickups);
		}

		// ---- Parts ----

		static Transform Prefab(string name)
		{
			GameObject go = new GameObject(name);
			Engine.Prefab(go);
			return go.transform;
		}

		/// <summary>A treat's slot on the pie (and on the win screen): off, on, gold or gray.</summary>
		static Transform Indicator(string type)
		{
			GameObject go = new GameObject("Indicator_" + type);
			go.AddComponent<RectTransform>();
			go.AddComponent<Image>();
			UIPickupIndicator indicator = go.AddComponent<UIPickupIndicator>();
			indicator.onImage = new Sprite { name = type + "_On" };
			indicator.offImage = new Sprite { name = type + "_Off" };
			indicator.goldImage = new Sprite { name = type + "_Gold" };
			indicator.grayedOutImage = new Sprite { name = type + "_Gray" };
			GameHost.Build.Clip(go, "anim_PUCaught", 0.5f);
			Engine.Prefab(go);
			return go.transform;
		}

		/// <summary>A treat (tag "Treats") on the bunnies' path at x: it flies out of its pie slot, then waits to be caught.</summary>
		public static GameObject Treat(string name, SequentialPickup.Type type, float x)
		{
			GameObject go = new GameObject(name);
			go.tag = "Treats";
			go.transform.position = new Vector3(x, 0f, 0f);
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
			go.GetComponent<BoxCollider2D>().isTrigger = true;
			go.AddComponent<AudioSource>().clip = GameHost.Build.Sound("Pickup_" + name, 0.5f);
			GameHost.Build.Obj("Sprite", go).AddComponent<SpriteRenderer>();
			Pickup pickup = go.AddComponent<Pickup>();
			pickup.myPickupGlow = GameHost.Build.Obj("Glow", go).AddComponent<SpriteRenderer>();
			pickup.pickupSound = GameHost.Build.Sound("Pickup_" + name, 0.5f);
			// No trigger: with one, PlatformerBunnyMovement coasts 1.6 s without its wall checks, and
			// this engine has no collision response to stop it at the wall as Unity's would.
			pickup.bunnyAnimationTrigger = null;
			GameObject burst = new GameObject("PickupBurst");
			burst.AddComponent<ParticleSystem>().startLifetime = 0.5f;
			Engine.Prefab(burst);
			pickup.ParticleEffectTemplate = burst.transform;
			go.AddComponent<SequentialPickup>().type = type;
			go.AddComponent<AnimateOnBeingNext>();
			return go;
		}

		/// <summary>The caged animals (tag "AnimalsCaged"): a bunny reaching them after the key frees them.</summary>
		static void MakeCage(float x)
		{
			GameObject go = new GameObject("CagedAnimals");
			go.tag = "AnimalsCaged";
			go.transform.position = new Vector3(x, 0f, 0f);
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(0.6f, 1f);
			box.isTrigger = true;
			go.AddComponent<SpriteRenderer>();
			GameHost.Build.Clip(go, "anim_AnimalCageShake", 0.5f);
			go.AddComponent<CagedAnimals>();
		}

		/// <summary>The portal, hidden until the sequence is complete, with its flash and iris effects.</summary>
		static void MakePortal(GameObject canvas)
		{
			GameObject go = new GameObject("Portal");
			go.transform.position = PortalPoint;
			go.AddComponent<SpriteRenderer>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(0.8f, 1.5f);
			box.isTrigger = true;
			go.AddComponent<Animator>();
			go.AddComponent<AudioSource>();
			Portal portal = go.AddComponent<Portal>();
			portal.aud_Portal = GameHost.Build.Sound("Portal", 1f);
			portal.isPortalInGame = true;
			portal.secretLvlName = new string[SecretLevels];
			for (int i = 0; i < SecretLevels; i++)
			{
				portal.secretLvlName[i] = BuildList.MiniGameName(i + 1);
			}
			portal.myParticleSystem = GameHost.Build.Obj("PortalParticles", go).AddComponent<ParticleSystem>();
			portal.IrisShotEffect = GameHost.Build.Hidden(Ui("IrisShotEffect", canvas));
			portal.IrisShotEffect.AddComponent<Image>();
			GameHost.Build.Clip(portal.IrisShotEffect, "anim_IrisShotScale", 1.25f);
			GameHost.Build.Clip(portal.IrisShotEffect, "anim_IrisShotScaleReverse", 1.25f);

			GameObject flash = Ui("PortalFlash", canvas);
			flash.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			PortalFlashingEffect flashing = flash.AddComponent<PortalFlashingEffect>();
			flashing.fadeTime = 0.25f;
			flashing.finalAlpha = 0.6f;
			flashing.falshingDuration = 2f;
		}

		/// <summary>A ring master event object (tag "RMEvents") whose effect is a hidden danger, off the path.</summary>
		static void RingMasterHiddenDanger()
		{
			GameObject go = new GameObject("RingMasterEvents");
			go.tag = "RMEvents";
			RingMasterEvents events = go.AddComponent<RingMasterEvents>();
			events.isHiddenDanger = true;
			GameObject danger = new GameObject("HiddenDanger");
			danger.transform.position = new Vector3(12f, 0f, 0f);
			events.myHiddenDagers = new[] { danger };
		}

		static DiscoBall MakeDiscoBall(GameObject canvas)
		{
			GameObject go = Ui("DiscoBall", canvas);
			GameHost.Build.Clip(go, "anim_DiscoBallComingDown", 3f);
			DiscoBall ball = go.AddComponent<DiscoBall>();
			ball.discoBallSprite = GameHost.Build.Hidden(Ui("DiscoBallSprite", go));
			ball.discoBallSprite.AddComponent<Image>();
			ball.discoBallSprite.AddComponent<UIImageAnimator>().animImages = new[] { new Sprite { name = "DiscoBall_0" }, new Sprite { name = "DiscoBall_1" } };
			GameObject light = Ui("DiscoLight", canvas);
			light.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			DiscoLightEffects lights = light.AddComponent<DiscoLightEffects>();
			lights.duration = 1f;
			lights.gradient = new Gradient();
			ball.myDiscoLightEffects = lights;
			return ball;
		}

		static void MakeWinScreen(GameObject winPanel, SequentialPickup.Type[] sequence, UIManager_inGame ui, PickupManager pickups)
		{
			pickups.UIWinScreenPickupContainer = Ui("WinScreenPickupIndicators", winPanel).transform;

			// The treats caught, each shown once the win screen opens.
			GameObject caught = Ui("TreatsCaught", winPanel);
			WinScreenPickupsActivator activator = caught.AddComponent<WinScreenPickupsActivator>();
			List<PickupType> shown = new List<PickupType>();
			foreach (SequentialPickup.Type type in new[] { SequentialPickup.Type.Cherry, SequentialPickup.Type.Strawberry, SequentialPickup.Type.Lollipop, SequentialPickup.Type.Key })
			{
				PickupType item = GameHost.Build.Hidden(Ui("Caught_" + type, caught)).AddComponent<PickupType>();
				item.gameObject.AddComponent<Image>();
				item.mytpe = type;
				shown.Add(item);
			}
			activator.pickups = shown.ToArray();

			// The graded pie: a slice per treat of the sequence, tick, light and grade (child 2).
			GameObject pie = Ui("WinScreenPie", winPanel);
			pie.AddComponent<Animator>();
			PUPieController pieController = pie.AddComponent<PUPieController>();
			pieController.slices = new GameObject[sequence.Length];
			pieController.angles = new float[sequence.Length];
			for (int i = 0; i < sequence.Length; i++)
			{
				GameObject slice = Ui("WinSlice" + i, pie);
				slice.AddComponent<ChildPlacer>();
				SliceScale scale = slice.AddComponent<SliceScale>();
				scale.upScale = new Vector3(1.2f, 1.2f, 1f);
				scale.isWinScreen = true;
				WinScreenPieIndicators marks = slice.AddComponent<WinScreenPieIndicators>();
				marks.tick_Cross = GameHost.Build.Hidden(Ui("TickCross", slice)).AddComponent<Image>();
				marks.greenLight = GameHost.Build.Hidden(Ui("GreenLight", slice));
				marks.greenLight.AddComponent<Image>();
				GameObject grade = GameHost.Build.Hidden(Ui("Grade", slice));
				grade.AddComponent<Image>();
				WinScreenPickupIndicator indicator = grade.AddComponent<WinScreenPickupIndicator>();
				indicator.inactive = GameHost.Build.Hidden(Ui("Inactive", grade));
				indicator.active = GameHost.Build.Hidden(Ui("Active", grade));
				indicator.tick = new Sprite { name = "Tick" };
				indicator.cross = new Sprite { name = "Cross" };
				indicator.missing = new Sprite { name = "Missing" };
				indicator.lightOn = Color.green;
				indicator.lightOff = new Color(0.5f, 0.5f, 0.5f, 1f);
				indicator.lightWrong = Color.yellow;
				indicator.correctClip = GameHost.Build.Sound("PieCorrect");
				indicator.wrongClip = GameHost.Build.Sound("PieWrong");
				indicator.missingClip = GameHost.Build.Sound("PieMissing");
				indicator._audio = grade.AddComponent<AudioSource>();
				PUContainer container = slice.AddComponent<PUContainer>();
				container.pieAnimator = pie.GetComponent<Animator>();
				pieController.slices[i] = slice;
			}
			WinScreenPickup grading = Ui("WinScreenPickup", winPanel).AddComponent<WinScreenPickup>();
			grading.pickUpPieController = pieController;
			grading._winScreenStats = ui._winScreenStats;
			grading.speedForPieAnimation = 0.3f;
			grading.blackberryIndicator = pickups.blackberryIndicator;
			grading.blueberryIndicator = pickups.blueberryIndicator;
			grading.cherryIndicator = pickups.cherryIndicator;
			grading.raspberryIndicator = pickups.raspberryIndicator;
			grading.strawberryIndicator = pickups.strawberryIndicator;
			grading.lollipopIndicator = pickups.lollipopIndicator;
			grading.bigLollipopIndicator = pickups.bigLollipopIndicator;
			grading.pinkCandyIndicator = pickups.pinkCandyIndicator;
			grading.redCandyIndicator = pickups.redCandyIndicator;
			grading.caramelIndicator = pickups.caramelIndicator;
			grading.keyIndicator = pickups.keyIndicator;

			// The rows UpdateInterface shows when the level has treats or animals; the cage badge's unlocked sprite.
			ui.WSTreatsGO = GameHost.Build.Hidden(Ui("WS_Treats", winPanel));
			ui.WSAnimalsGO = GameHost.Build.Hidden(Ui("WS_Animals", winPanel));
			ui._winScreenStats.cagedUnlock = new Sprite { name = "CagedUnlock" };
		}

	}
}
