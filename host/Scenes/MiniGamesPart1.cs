// The mini games of part 1, one setup each (build list "Sc_MG_01".."05"; WorldLevelManager names
// them): Feed Me, Ticket Slasher, Whack Crocs, Honk Away, Whipped Bunny. Each holds its game
// manager with the objects it looks up or is given, its HUD, and the frame every mini game shares
// (MiniGameFrame: tutorial intro, end screen, pause menu). Taps reach the games' colliders (OnMouseDown / OnMouseUp), swipes the touches.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	public static class MiniGamesPart1
	{
		public const int FeedMe = 1, TicketSlasher = 2, WhackCrocs = 3, HonkAway = 4, WhippedBunny = 5;

		/// <summary>Builds mini game `number` if it is one of part 1; false otherwise.</summary>
		public static bool Build(int number)
		{
			switch (number)
			{
				case FeedMe: BuildFeedMe(); return true;
				case TicketSlasher: BuildTicketSlasher(); return true;
				case WhackCrocs: BuildWhackCrocs(); return true;
				case HonkAway: BuildHonkAway(); return true;
				case WhippedBunny: BuildWhippedBunny(); return true;
				default: return false;
			}
		}

		// ---- Feed Me: a food thought with a round clock; tap the matching food button ----

		public const int Foods = 8;

		static void BuildFeedMe()
		{
			Persistent.Ensure();
			GameObject go = GameHost.Build.Obj("GameManager_KBH");
			MiniGameFrame f = MiniGameFrame.Build(go, "Feed the bunny the food it thinks of", "StartGame", 5, 10, 20);
			GameObject hud = Hud();
			GameHost.Build.Add<AudioSource>(go);
			GameManager_KBH gm = GameHost.Build.Add<GameManager_KBH>(go);
			gm.miniGameName = WorldLevelManager.MG01Name;
			gm.clockTime = 3f;
			gm.timeBetweenThoughts = 0.5f;
			gm.upperDifficultyNeededScore = 5;
			gm.numberOfBunniesLeft = 3;
			gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
			gm.WinScreen = f.WinScreen;
			gm.scorePoints = ScoreOf(hud);
			gm.scorePointsWinScreen = f.WinScore;
			gm.txtNewHighScore = f.TxtNewHighScore;
			gm.HighScore = f.HighScore;
			gm.txtHighScore = f.TxtHighScore;
			gm.txtCoinsCurrency = f.TxtCoins;
			gm.bunnyHappy = new[] { GameHost.Build.Sound("sfx_BunnyHappy_01"), GameHost.Build.Sound("sfx_BunnyHappy_02") };
			gm.bunnySad = GameHost.Build.Sound("sfx_BunnySad");
			gm.voiceFaster = GameHost.Build.Sound("voice_Faster");

			GameObject bunny = At("Bunny", null, 0f, 0.5f);
			gm.bunnyNormalFace = GameHost.Build.Obj("BunnyNormalFace", bunny);
			gm.bunnyHappyFace = GameHost.Build.Hidden(GameHost.Build.Obj("BunnyHappyFace", bunny));
			gm.bunnySadFace = GameHost.Build.Hidden(GameHost.Build.Obj("BunnySadFace", bunny));

			GameObject bubble = At("ThoughtBubble", null, 2f, 3f);
			gm.foodThoughts = new GameObject[Foods];
			for (int i = 0; i < Foods; i++)
			{
				gm.foodThoughts[i] = GameHost.Build.Hidden(GameHost.Build.Obj("FoodThought_" + i, bubble));
			}
			gm.clockDial = GameHost.Build.Add<Image>(GameHost.Build.Obj("ClockDial", bubble));

			gm.uiBunnyHappy = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				gm.uiBunnyHappy[i] = GameHost.Build.Obj("BunnyLife_" + (i + 1), hud);
			}
			gm.txtFaster = Banner("txtFaster", hud, "Faster!");

			// The food buttons: a row of eight, five shown after each shuffle.
			GameObject container = At("FoodButtons", null, 0f, -3f);
			gm.foodButtonsContainer = GameHost.Build.Add<GridLayoutGroup>(container);
			for (int i = 0; i < Foods; i++)
			{
				GameObject button = At("Food_" + i, container, -5.25f + i * 1.5f, 0f);
				Box(button, 1.2f, 1.2f);
				GameHost.Build.Add<UIPop>(button);
				GameHost.Build.Add<Button_KBH>(button).myFoodNumber = i;
			}
		}

		// ---- Ticket Slasher: swipe the ticket at the detector while the ring master looks away ----

		/// <summary>Where the ticket row runs and the detector sits (TicketDetector_TS keeps the row at y -9).</summary>
		public static readonly Vector3 TicketPoint = new Vector3(0f, -9f, 0f);

		static void BuildTicketSlasher()
		{
			// The game manager and the ring master share the object the tutorial starts.
			Persistent.Ensure();
			GameObject go = GameHost.Build.Obj("GameManager_TS");
			MiniGameFrame f = MiniGameFrame.Build(go, "Swipe the tickets while the ring master looks away", "StartGame", 5, 10, 20);
			Camera.main.transform.position = new Vector3(0f, -5f, -10f);
			GameObject hud = Hud();
			GameManager_TS gm = GameHost.Build.Add<GameManager_TS>(go);
			gm.miniGameName = WorldLevelManager.MG02Name;
			gm.easyMaxDifficulty = 5;
			gm.mediumMaxDifficulty = 10;
			gm.hardMaxDifficulty = 20;
			gm.winScreen = f.WinScreen;
			gm.ticketsSlashedTxt = ScoreOf(hud);
			gm.ticketsSlashedWinTxt = f.WinScore;
			gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
			gm.txtNewHighScore = f.TxtNewHighScore;
			gm.HighScore = f.HighScore;
			gm.txtHighScore = f.TxtHighScore;
			gm.txtCoinsCurrency = f.TxtCoins;

			RingMaster_TS ringMaster = GameHost.Build.Add<RingMaster_TS>(go);
			ringMaster.lookSpeed = 0.5f;
			ringMaster.lookTime = 1.5f;
			ringMaster.maxTimeToLookAway = 3f;
			ringMaster.easyTimeToLookAway = 2f;
			ringMaster.mediumTimeToLookAway = 1.5f;
			ringMaster.hardTimeToLookAway = 1f;
			ringMaster.minTimeToLookAway = 0.8f;
			GameObject rm = At("RingMaster", null, 0f, 2f);
			ringMaster.myRMWatchingSprite = GameHost.Build.Hidden(GameHost.Build.Obj("RingMasterWatching", rm));
			ringMaster.myRMInbetweenSprite = GameHost.Build.Hidden(GameHost.Build.Obj("RingMasterBlinking", rm));
			ringMaster.myRMNotWatchingSprite = GameHost.Build.Obj("RingMasterNotWatching", rm);

			// A group of four tickets 15 apart; the first sits on the detector. Every fourth slash
			// TicketDetector_TS makes a new group at x -15, which the next slash moves on.
			GameObject groupTemplate = TicketGroup();
			GameObject parent = At("TicketParent", null, TicketPoint.x, TicketPoint.y);
			GameObject firstGroup = Object.Instantiate(groupTemplate);
			firstGroup.name = "TicketGroup";
			firstGroup.transform.SetParent(parent.transform, false);
			firstGroup.transform.localPosition = new Vector3(-15f, 0f, 0f);

			GameObject detectorObject = At("TicketDetector", null, TicketPoint.x, TicketPoint.y);
			Box(detectorObject, 2f, 2f, true);
			Rigidbody2D body = GameHost.Build.Add<Rigidbody2D>(detectorObject);
			body.gravityScale = 0f;
			body.isKinematic = true;
			GameHost.Build.Add<AudioSource>(detectorObject).clip = GameHost.Build.Sound("sfx_TicketSlash", 0.3f);
			TicketDetector_TS detector = GameHost.Build.Add<TicketDetector_TS>(detectorObject);
			detector.myTicketParent = parent;
			detector.myTicketGroup = groupTemplate;

			GameHost.Build.Add<SwipeScript>(GameHost.Build.Obj("SwipeInput")).myGameManager = gm;
		}

		static GameObject TicketGroup()
		{
			GameObject group = GameHost.Build.Obj("TicketGroup");
			for (int i = 0; i < 4; i++)
			{
				GameObject ticket = At("Ticket", group, 15f - 15f * i, 0f);
				ticket.tag = "Key";
				Box(ticket, 3f, 1.5f, true);
				// The slash animation drops the ticket out of the detector; its last frame calls
				// SelfDestory.
				GameHost.Build.Clip(ticket, "anim_TicketSlashed_01", 0.5f, (0.5f, "SelfDestory"));
				GameHost.Build.Add<FallWhilePlaying>(ticket).clip = "anim_TicketSlashed_01";
				GameHost.Build.Add<Ticket_TS>(ticket);
			}
			return GameHost.Build.Prefab(group);
		}

		// ---- Whack Crocs: three hats; tap the crocs, spare the bunnies ----

		public const int Hats = 3;

		static void BuildWhackCrocs()
		{
			Persistent.Ensure();
			GameObject go = GameHost.Build.Obj("GameManager_WAM");
			MiniGameFrame f = MiniGameFrame.Build(go, "Whack the crocs, spare the bunnies", "StartGame", 10, 25, 40);
			GameObject hud = Hud();
			GameHost.Build.Add<AudioSource>(go);
			GameManager_WAM gm = GameHost.Build.Add<GameManager_WAM>(go);
			gm.miniGameName = WorldLevelManager.MG03Name;
			gm.mediumDifficultyStartScore = 10;
			gm.hardDifficultyStartScore = 20;
			gm.waitTime = 3f;
			gm.numberOfBunniesLeft = 3;
			gm.WinScreen = f.WinScreen;
			gm.scorePoints = ScoreOf(hud);
			gm.scorePointsWinScreen = f.WinScore;
			gm.currencyPointsWinScreen = f.TxtCoins;
			gm.crocGettingHit = GameHost.Build.Sound("sfx_CrocHit");
			gm.crocBomb = GameHost.Build.Sound("sfx_CrocBomb");
			gm.bunnyGettingHit = GameHost.Build.Sound("sfx_BunnyHit");
			gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
			gm.txtNewHighScore = f.TxtNewHighScore;
			gm.HighScore = f.HighScore;
			gm.txtHighScore = f.TxtHighScore;
			gm.txtCoinsCurrency = f.TxtCoins;
			gm.txtFaster = Banner("txtFaster", hud, "Faster!");
			gm.txtFasterer = Banner("txtFasterer", hud, "Faster!!");
			gm.txtFastererer = Banner("txtFastererer", hud, "Faster!!!");

			gm.uiBunnyHappy = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				gm.uiBunnyHappy[i] = GameHost.Build.Obj("BunnyLife_" + (i + 1), hud);
			}
			Text timer = GameHost.Build.Text("txtTimer", hud, "30.00");
			GameHost.Build.Add<WAMTimer>(timer.gameObject).manager = gm;
			gm.Timer = timer;

			// Each hat hides a bunny, a croc and a croc with a bomb (the wave's pieces 0, 1, 2).
			gm.magicHats = new Hat_WAM[Hats];
			string[] contents = { "Bunny", "Croc", "CrocBomb" };
			for (int h = 0; h < Hats; h++)
			{
				GameObject hatObject = At("Hat" + (h + 1), null, -3.5f + 3.5f * h, -1f);
				Hat_WAM hat = GameHost.Build.Add<Hat_WAM>(hatObject);
				hat.minTime = 2f;
				hat.redCross = GameHost.Build.Hidden(GameHost.Build.Obj("RedCross", hatObject));
				hat.greenCross = GameHost.Build.Hidden(GameHost.Build.Obj("GreenCross", hatObject));
				hat.HatContents = new Target_WAM[contents.Length];
				for (int c = 0; c < contents.Length; c++)
				{
					GameObject content = At("Hat" + (h + 1) + "_" + contents[c], hatObject, 0f, 1f);
					Box(content, 1.5f, 1.5f).enabled = false;
					GameHost.Build.Clip(content, "Anim_TargetUp_01", 0.3f);
					GameHost.Build.Clip(content, "Anim_TargetDown_01", 0.4f);
					Target_WAM target = GameHost.Build.Add<Target_WAM>(content);
					target.myHat = hat;
					target.isBunny = c == 0;
					target.isCroc = c == 1;
					target.isCrocBomb = c == 2;
					hat.HatContents[c] = target;
				}
				gm.magicHats[h] = hat;
			}
		}

		// ---- Honk Away: repeat the horn chain; one horn more each round ----

		/// <summary>Horns of the three layouts: easy (the first play's), medium and hard.</summary>
		public static readonly int[] LayoutHorns = { 3, 4, 5 };

		static void BuildHonkAway()
		{
			// The object the tutorial starts: it shows one layout and forwards "StartGame" to it.
			Persistent.Ensure();
			GameObject go = GameHost.Build.Obj("HornLayouts");
			RandomDifficulty_SS difficulty = GameHost.Build.Add<RandomDifficulty_SS>(go);
			MiniGameFrame f = MiniGameFrame.Build(go, "Listen to the horns, then honk them back", "StartGame", 4, 7, 10);
			GameObject hud = Hud();

			HornChainContainer_SS chain = GameHost.Build.Add<HornChainContainer_SS>(GameHost.Build.Obj("HornChain"));
			chain.hornChainContainer = new int[64];

			Text round = ScoreOf(hud);
			GameObject listen = GameHost.Build.Hidden(GameHost.Build.Text("txtListen", hud, "Listen").gameObject);
			GameObject play = GameHost.Build.Hidden(GameHost.Build.Text("txtPlay", hud, "Play").gameObject);
			GameObject nice = GameHost.Build.Hidden(GameHost.Build.Text("txtNice", hud, "Nice!").gameObject);
			GameObject ready = GameHost.Build.Hidden(GameHost.Build.Text("txtReady", hud, "Ready").gameObject);

			string[] names = { "Layout_Easy", "Layout_Medium", "Layout_Hard" };
			difficulty.myDifficulies = new GameObject[names.Length];
			for (int d = 0; d < names.Length; d++)
			{
				GameObject layout = GameHost.Build.Obj(names[d], go);
				GameManager_SS gm = GameHost.Build.Add<GameManager_SS>(layout);
				gm.miniGameName = WorldLevelManager.MG04Name;
				gm.timeBetweenHornPlays = 0.6f;
				gm.timeBetweenRounds = 2f;
				gm.winScreen = f.WinScreen;
				gm.gameRoundTxt = round;
				gm.gameWinRoundTxt = f.WinScore;
				gm.listenTxt = listen;
				gm.playTxt = play;
				gm.niceTxt = nice;
				gm.ReadyTxt = ready;
				gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
				gm.txtNewHighScore = f.TxtNewHighScore;
				gm.HighScore = f.HighScore;
				gm.txtHighScore = f.TxtHighScore;
				gm.txtCoinsCurrency = f.TxtCoins;

				// Horn values start at 1 (0 marks an empty chain slot), so slot 0 stays empty.
				int count = LayoutHorns[d];
				gm.myHorns = new Horn_SS[count + 1];
				for (int h = 1; h <= count; h++)
				{
					GameObject hornObject = At("Horn_" + h, layout, -4f + 8f * (h - 1) / (count - 1), -1f);
					Box(hornObject, 1.5f, 1.5f);
					GameHost.Build.Add<AudioSource>(hornObject).clip = GameHost.Build.Sound("sfx_Horn_" + h, 0.5f);
					Horn_SS horn = GameHost.Build.Add<Horn_SS>(hornObject);
					horn.hornValue = h;
					horn.myHornSprite = GameHost.Build.Obj("HornSprite", hornObject);
					GameHost.Build.Clip(horn.myHornSprite, "anim_Flash_01", 0.3f);
					gm.myHorns[h] = horn;
				}
				difficulty.myDifficulies[d] = layout;
			}
		}

		// ---- Whipped Bunny: tap to hop while the meter's pointer is out of the red ----

		/// <summary>A tap here reaches the game manager's tap area, away from the meter.</summary>
		public static readonly Vector3 HopPoint = new Vector3(0f, -2f, 0f);
		public const float MeterSwing = 2.2f, GreenHalfWidth = 1.4f;

		static void BuildWhippedBunny()
		{
			// The game manager takes the taps: its collider covers the screen behind the meter.
			Persistent.Ensure();
			GameObject go = At("GameManager_WB", null, 0f, 0f, 1f);
			MiniGameFrame f = MiniGameFrame.Build(go, "Tap to hop while the pointer is out of the red", "StartGame", 10, 20, 30);
			GameObject hud = Hud();
			Box(go, 18f, 10f);
			GameManager_WB gm = GameHost.Build.Add<GameManager_WB>(go);
			gm.miniGameName = WorldLevelManager.MG05Name;
			gm.gameStartSpeed = 1f;
			gm.newTimeScale = 1f;
			gm.winScreen = f.WinScreen;
			gm.numberOfHopsTxt = ScoreOf(hud);
			gm.numberOfHopsWinTxt = f.WinScore;
			gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
			gm.txtNewHighScore = f.TxtNewHighScore;
			gm.HighScore = f.HighScore;
			gm.txtHighScore = f.TxtHighScore;
			gm.txtCoinsCurrency = f.TxtCoins;

			GameObject ringMaster = At("RingMaster", null, -3f, 0f);
			GameHost.Build.Add<Animator>(ringMaster);
			GameHost.Build.Add<AudioSource>(ringMaster).clip = GameHost.Build.Sound("sfx_Whip", 0.5f);
			GameHost.Build.Add<RingManster_WB>(ringMaster);

			GameObject bunny = At("Bunny", null, 1f, 0f);
			GameHost.Build.Add<Bunny_WB>(bunny).MG5Bunny = GameHost.Build.Add<Animator>(bunny);

			// The meter: red at both ends ("Nothing"), green in the middle ("Key"); the pointer
			// swings across it while its animation plays.
			GameObject meter = At("Meter", null, 0f, 3.5f);
			float red = MeterSwing + 0.5f - GreenHalfWidth;
			Zone("RedBoxLeft", meter, -GreenHalfWidth - red / 2f, red, "Nothing");
			Zone("GreenBox", meter, 0f, 2f * GreenHalfWidth, "Key");
			Zone("RedBoxRight", meter, GreenHalfWidth + red / 2f, red, "Nothing");

			GameObject pointer = At("MeterPointer", meter, 0f, 0f, -0.5f);
			Box(pointer, 0.1f, 0.6f, true);
			Rigidbody2D body = GameHost.Build.Add<Rigidbody2D>(pointer);
			body.gravityScale = 0f;
			body.isKinematic = true;
			Animation swing = GameHost.Build.Clip(pointer, "anim_PointerLeftRight_01", 1e6f);
			swing.playAutomatically = true;
			PointerSwing mover = GameHost.Build.Add<PointerSwing>(pointer);
			mover.clip = "anim_PointerLeftRight_01";
			mover.amplitude = MeterSwing;
			mover.period = 2f;
			MeterPointer_WB meterPointer = GameHost.Build.Add<MeterPointer_WB>(pointer);
			meterPointer.spriteHolder = GameHost.Build.Obj("PointerSprite", pointer);
			GameHost.Build.Clip(meterPointer.spriteHolder, "anim_PointerPop_01", 0.2f);
		}

		// ---- Parts ----

		/// <summary>The game's HUD (the frame's pause button is on the canvas), with its score text.</summary>
		static GameObject Hud()
		{
			GameObject hud = GameHost.Build.Obj("HUD");
			GameHost.Build.Text("txtGameScore", hud, "0");
			return hud;
		}

		static Text ScoreOf(GameObject hud)
		{
			return hud.transform.Find("txtGameScore").GetComponent<Text>();
		}

		/// <summary>A hidden text with the "Faster" banner animation.</summary>
		static Text Banner(string name, GameObject parent, string text)
		{
			Text t = GameHost.Build.Text(name, parent, text);
			GameHost.Build.Clip(t.gameObject, "Anim_FasterScaleUpDown_01", 1f);
			t.gameObject.SetActive(false);
			return t;
		}

		static void Zone(string name, GameObject meter, float x, float width, string tag)
		{
			GameObject zone = At(name, meter, x, 0f);
			zone.tag = tag;
			Box(zone, width, 0.5f, true);
		}
	}

	/// <summary>
	/// The pointer's left-right animation curve, which the placeholder clip has not: while the clip
	/// plays, the object sits at amplitude * sin(2π t / period) of the clip's time t (from the middle,
	/// to the right first); when it stops, the object stays where it was.
	/// </summary>
	public class PointerSwing : MonoBehaviour
	{
		public string clip;
		public float amplitude = 2f;
		public float period = 2f;

		void LateUpdate()
		{
			AnimationState state = GetComponent<Animation>()[clip];
			if (state != null && GetComponent<Animation>().IsPlaying(clip))
			{
				Vector3 p = transform.localPosition;
				p.x = amplitude * Mathf.Sin(2f * Mathf.PI * state.time / period);
				transform.localPosition = p;
			}
		}
	}

	/// <summary>
	/// A falling clip's curve, which the placeholder clip has not: while the clip plays, the object
	/// drops from where the clip started, speed units a second.
	/// </summary>
	public class FallWhilePlaying : MonoBehaviour
	{
		public string clip;
		public float speed = 12f;
		float startY;
		bool wasPlaying;

		void LateUpdate()
		{
			Animation anim = GetComponent<Animation>();
			bool playing = anim.IsPlaying(clip);
			if (playing && !wasPlaying)
			{
				startY = transform.position.y;
			}
			if (playing)
			{
				Vector3 p = transform.position;
				p.y = startY - speed * anim[clip].time;
				transform.position = p;
			}
			wasPlaying = playing;
		}
	}
}
