// The game's main scene, built in code as the Unity scene would hold it: the controllers with
// their inspector fields filled, the UI with its buttons wired to their handlers, and the pop-up
// prefabs kept under an inactive "Prefabs" root. All five dig sites are this one scene under
// another name. Art is blank placeholder sprites.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Host.Wire;

namespace Host
{
	public static class ZombiesScene
	{
		/// <summary>
		/// The dig sites: MapTier1 to MapTier5.
		/// </summary>
		public static readonly string[] Sites = { "Zombies", "ZombiesTestScene", "ZombiesIcePeaks", "ZombiesForest", "ZombiesMoon" };

		/// <summary>
		/// Makes this the engine's scene builder (SceneManager.LoadScene calls Build).
		/// </summary>
		public static void Register()
		{
			// SceneManager.LoadScene hands every scene name to Build. The list of build scenes is
			// cleared before the sites are added, so a second Start in the same process does not
			// list them twice. Its order matches Sites, so MapTier3 is at index 2, the same place
			// as "ZombiesIcePeaks".
			SceneManager.SceneBuilder = Build;
			SceneManager.BuildScenes.Clear();
			SceneManager.BuildScenes.AddRange(Sites);
		}

		/// <summary>
		/// Any name outside Sites is logged as an error and builds nothing. For example,
		/// "ZombiesMoon" is found at index 4 and is built, while "Menu" gives -1 and leaves the
		/// scene empty. All five site names build the same objects.
		/// </summary>
		public static void Build(string sceneName)
		{
			if (System.Array.IndexOf(Sites, sceneName) < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not one of the dig sites.");
				return;
			}
			// A new Builder for each load keeps every field pointing at this load's objects.
			// Nothing from a previous scene's builder can reach the new one.
			new Builder().Build();
		}

		/// <summary>
		/// Build fills the fields step by step, and later steps read what earlier ones stored, so
		/// the order of calls in Build carries dependencies. BuildOptions needs the OptionsButton
		/// made by BuildBars. FillGameController needs beaker, lab, tapper, debugMenu and hulk,
		/// which are all set by the Build* steps.
		/// </summary>
		private sealed class Builder
		{
			/// <summary>
			/// red and white are the "can't afford" and "can afford" colours handed to
			/// NextUnownedLevelPrice, BoostsConfirmPopup and RebuildPodPopup.
			/// </summary>
			private readonly Color red = new Color(0.9f, 0.13f, 0.13f);
			private readonly Color white = Color.white;

			/// <summary>
			/// prefabs is made inactive and is never added to roots, so the final activation loop
			/// skips it. Every template under it stays inactive in the hierarchy.
			/// </summary>
			private GameObject prefabs;
			/// <summary>
			/// canvas is the parent of all screen UI. Builder.Find searches only below it, so
			/// objects under Prefabs or VRPanel can't be found that way.
			/// </summary>
			private Transform canvas;
			/// <summary>
			/// main is the MainScreen object, which holds the pods, tapper, beaker, hulk and chest
			/// slots. It is also the first entry of the resolution helper's allScaleableUI.
			/// </summary>
			private Transform main;
			/// <summary>
			/// cam is handed to the hulk shadow's FollowLayerBleh as both its worldCam and its my
			/// field.
			/// </summary>
			private Camera cam;

			// The controllers, all on the GameController object.
			private GameController gc;
			/// <summary>
			/// saveLoad and the other controllers up to tutorial are added in AddControllers. The
			/// rest of this group is filled by later steps.
			/// </summary>
			private SaveLoadDataController saveLoad;
			private CurrencyController currency;
			private ResearchController research;
			/// <summary>
			/// tapper is set by BuildTapper on the Tapper button's object, not on the
			/// GameController object. It is read by FillGameController.
			/// </summary>
			private TapMeisterGeneral tapper;
			/// <summary>
			/// beaker is set by BuildBeaker on the Beaker image. It stays null until that step
			/// runs.
			/// </summary>
			private BeakerController beaker;
			/// <summary>
			/// lab is set by BuildLab. The bottom bar's Lab button reaches it through a lambda, so
			/// the button can be wired before BuildLab has run.
			/// </summary>
			private LabScreen lab;
			private BasicScreenManager screens;
			private ChestController chests;
			private EggDataController eggData;
			private AdController ads;
			private TutorialController tutorial;
			/// <summary>
			/// options is set by BuildOptions on the OptionsScreen holder. FillGameController gives
			/// it to the achievement controller.
			/// </summary>
			private OptionsScreenController options;
			private AchievementController achievements;
			private iPhoneXResolutionHelper resolution;
			private BasicSoundManager sound;
			/// <summary>
			/// debugMenu is set by BuildDebugMenu on the inactive DebugMenu panel, and the game
			/// controller gets it in FillGameController.
			/// </summary>
			private DebugMenu debugMenu;
			/// <summary>
			/// hulk is set by BuildHulk on the Hulk image, and it fills the game controller's
			/// hulkController field.
			/// </summary>
			private BasicHulkController hulk;

			// Prefab templates.
			private GameObject rewardGained;
			/// <summary>
			/// explosionReward is given to every pod's SingleLevelController. rewardGained, by
			/// contrast, goes to the tapper, the beaker and the currency controller.
			/// </summary>
			private GameObject explosionReward;
			/// <summary>
			/// drip becomes the game controller's dripPrefab. Its parent for copies is the Drips
			/// object that BuildBeaker makes.
			/// </summary>
			private GameObject drip;
			/// <summary>
			/// chest is the chest button's own object. It is given to ChestController as
			/// chestPrefab, and ChestController wires the copy's button itself.
			/// </summary>
			private GameObject chest;

			/// <summary>
			/// roots holds the top-level objects that Root switched off. They are all switched back
			/// on together at the end of Build.
			/// </summary>
			private readonly List<GameObject> roots = new List<GameObject>();

			/// <summary>
			/// Build first makes the shared object and the store data, then the inactive prefab
			/// root. It goes on to the camera, event system, controllers and canvas, builds the UI
			/// under the canvas, and fills the game controller last. Only then does it activate the
			/// roots, in the order they were made.
			/// </summary>
			public void Build()
			{
				// KeepDontDestroyOnLoad runs first, so the LocalNotificationController exists
				// before BuildDebugMenu and FillGameController look it up with FindObjectOfType.
				KeepDontDestroyOnLoad();
				// RegisterStoreAndServices adds each product and the achievement only when it is
				// missing. Building the scene again therefore adds no duplicates.
				RegisterStoreAndServices();

				// prefabs is created directly rather than through Root, so it is never added to
				// roots and never activated by Build.
				prefabs = new GameObject("Prefabs");
				prefabs.SetActive(false);

				// Root switches the camera off as soon as it is made. The same happens to the
				// event system, controllers, canvas and VR objects, so none of them wakes before
				// the whole scene exists.
				GameObject camObject = Root(new GameObject("Main Camera"));
				// The MainCamera tag is what lets lookups by tag find this camera.
				camObject.tag = "MainCamera";
				cam = camObject.Add<Camera>();
				// The camera sits at z -10, in front of the z 0 plane that the world-space objects
				// here use.
				camObject.transform.position = new Vector3(0f, 0f, -10f);

				GameObject events = Root(new GameObject("EventSystem"));
				events.Add<EventSystem>();

				// The controllers are added while their object is inactive. Their inspector fields
				// are filled before the object is activated at the end of Build.
				GameObject controllers = Root(new GameObject("GameController"));
				AddControllers(controllers);

				// The canvas is made with a RectTransform from the start, as Unity's UI needs one.
				GameObject canvasObject = Root(new GameObject("Canvas", typeof(RectTransform)));
				// An overlay canvas is what the host's ScreenPoint relies on, since it uses a UI
				// object's world position as its screen point.
				canvasObject.Add<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
				canvasObject.Add<CanvasScaler>();
				canvasObject.Add<GraphicRaycaster>();
				canvas = canvasObject.transform;
				// The canvas is centred on the screen with the screen's size. On a 1080×1920
				// screen it sits at (540, 960), so the Tapper, at local (0, -380) under the
				// unmoved MainScreen, is at pixel (540, 580) while all scales are one.
				canvas.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
				((RectTransform)canvas).sizeDelta = new Vector2(Screen.width, Screen.height);

				// The templates must exist before BuildPods, BuildTapper, BuildBeaker, BuildBars
				// and BuildChests, which pass them into inspector fields.
				BuildPrefabs();
				// The scenery is made before MainScreen, so it is an earlier sibling under the
				// canvas.
				BuildScenery();
				// MainScreen is 1080×1920 at the canvas centre. Local coordinates under it run
				// from -540 to 540 across and from -960 to 960 up.
				main = Ui("MainScreen", canvas, 0f, 0f, 1080f, 1920f).transform;
				BuildPods();
				BuildTapper();
				BuildBeaker();
				BuildHulk();
				// BuildBars wires ads.WatchAd and gc.ToggleLevelUpTimes as method groups, so
				// AddControllers must already have made ads and gc.
				BuildBars();
				BuildLab();
				// BuildOptions must follow BuildBars, because it finds OptionsButton by name, and
				// Find throws if the button doesn't exist yet.
				BuildOptions();
				BuildTutorial();
				BuildChests();
				BuildDebugMenu();
				// Popups is made after the other canvas children and becomes the screen manager's
				// screenParent.
				Transform popups = Ui("Popups", canvas, 0f, 0f, 1080f, 1920f).transform;
				// The screen manager's templates are built here, after the main UI, so the canvas
				// already holds the objects they refer to.
				BuildScreenManager(popups);
				BuildVRCursor();
				// FillGameController runs last, because nearly every field it sets points at a
				// component made by one of the steps above.
				FillGameController();

				// Everything is in place before the first Awake, as when Unity loads a scene.
				foreach (GameObject root in roots)
				{
					// Activation follows the order of roots: camera, EventSystem, GameController,
					// Canvas, then VRCursor and VRPanel.
					root.SetActive(true);
				}
			}

			/// <summary>
			/// A label whose text LocHelper sets from the localisation data.
			/// </summary>
			private static void Localised(GameObject label, string key, int number = 0)
			{
				// LocHelper gets locKey and additionalNumber through Set, which throws at build
				// time if either field is missing.
				Set(label.Add<LocHelper>(), "locKey", key, "additionalNumber", number);
			}

			/// <summary>
			/// Root deactivates the object and records it, and returns the same object so that
			/// calls can be chained.
			/// </summary>
			private GameObject Root(GameObject go)
			{
				go.SetActive(false);
				roots.Add(go);
				return go;
			}

			/// <summary>
			/// The object that lives across scene loads is made by the first scene only.
			/// </summary>
			private void KeepDontDestroyOnLoad()
			{
				// The object is made by the first load only. Later loads find the one that
				// survived and leave it as it is.
				if (Object.FindObjectOfType<DontDestroyOnLoadSaveLoad>() != null)
				{
					return;
				}
				GameObject keep = new GameObject("DontDestroyOnLoadSaveLoad");
				// The object stays inactive while its components are added and localisationManager
				// is filled, so both components wake with the field already set.
				keep.SetActive(false);
				// The LocalisationManager lives on the same object that it is assigned to.
				Set(keep.Add<DontDestroyOnLoadSaveLoad>(), "localisationManager", keep.Add<LocalisationManager>());
				// The reminders are set up once a run, as the notification manager starts only once.
				keep.Add<LocalNotificationController>();
				// The object is activated here, apart from the scene roots, because it isn't one
				// of them.
				keep.SetActive(true);
			}

			/// <summary>
			/// The store's products and the game service's achievements, as the plug-ins' settings
			/// hold them.
			/// </summary>
			private void RegisterStoreAndServices()
			{
				// ids and prices pair up by index, and both arrays hold eight entries.
				string[] ids = { "skullpack1", "skullpack2", "skullpack3", "skullpack4", "skullpack5", "superstarterpack", "supermegapack", "goldenegg" };
				double[] prices = { 0.99, 2.99, 4.99, 9.99, 49.99, 1.99, 19.99, 2.99 };
				for (int i = 0; i < ids.Length; i++)
				{
					// A product already in the list is skipped, so a rebuilt scene leaves a single
					// entry per id.
					if (!UM_InAppPurchaseManager.InAppProducts.Exists(p => p.id == ids[i]))
					{
						// The price text uses invariant formatting with two decimals. For example,
						// 0.99 gives "$0.99" and 49.99 gives "$49.99", with a dot whatever the
						// machine's culture.
						UM_InAppPurchaseManager.Client.AddProduct(new UM_InAppProduct { id = ids[i], ActualPriceValue = prices[i], CurrencyCode = "USD", LocalizedPrice = "$" + prices[i].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) });
					}
				}
				// The achievement is added to the settings only when no entry with that id exists
				// yet.
				if (UltimateMobileSettings.Instance.GetAchievementById("CgkIlu7oko8ZEAIQAQ") == null)
				{
					UltimateMobileSettings.Instance.Achievements.Add(new UM_Achievement { Id = "CgkIlu7oko8ZEAIQAQ" });
				}
			}

			// ---- Controllers ----

			private void AddControllers(GameObject go)
			{
				// Every controller here shares the GameController object. Those not kept in a
				// field are fetched back with GetComponent in FillGameController.
				gc = go.Add<GameController>();
				saveLoad = go.Add<SaveLoadDataController>();
				go.Add<ZombieDataController>();
				currency = go.Add<CurrencyController>();
				research = go.Add<ResearchController>();
				go.Add<MapController>();
				go.Add<AnalyticsController>();
				go.Add<IAPController>();
				eggData = go.Add<EggDataController>();
				achievements = go.Add<AchievementController>();
				ads = go.Add<AdController>();
				go.Add<BoostsController>();
				chests = go.Add<ChestController>();
				screens = go.Add<BasicScreenManager>();
				resolution = go.Add<iPhoneXResolutionHelper>();
				tutorial = go.Add<TutorialController>();

				sound = go.Add<BasicSoundManager>();
				// The music source lives on its own child object and holds a 120-second looping
				// clip at three-quarter volume.
				AudioSource music = Plain("MusicSource", go.transform).Add<AudioSource>();
				music.clip = new AudioClip("MainMusic", 120f);
				music.loop = true;
				music.volume = 0.75f;
				// The effects source doesn't play on Awake, so it stays silent until a clip is
				// played through it.
				AudioSource sfx = Plain("SfxSource", go.transform).Add<AudioSource>();
				sfx.playOnAwake = false;
				Set(sound, "mainMusicSrc", music, "sfxSrc", sfx);
				// Each name is both the clip's name and a BasicSoundManager field. Set throws
				// MissingFieldException if a name has no matching field, so this list must follow
				// the component's fields.
				string[] clips = { "lightningSFX", "goldSkullSFK", "soundWooshSFX", "buttonHitSFX", "explosionSFX", "stretchSFX", "chestOpenSound", "actualChestOpen", "littleWoosh", "stoneTap", "podSFX", "milestone", "angelSound", "angelSoundShorty" };
				foreach (string clip in clips)
				{
					// Each effect gets its own half-second clip named after its field.
					Set(sound, clip, new AudioClip(clip, 0.5f));
				}
			}

			/// <summary>
			/// FillGameController links the game controller to every other controller.
			/// BoostsController and the other components with no Builder field are fetched from its
			/// own object, and the notification controller is found on the object that survives
			/// scene loads.
			/// </summary>
			private void FillGameController()
			{
				GameObject go = gc.gameObject;
				Set(gc,
					"achievementController", achievements,
					"adController", ads,
					"analyticsCont", go.GetComponent<AnalyticsController>(),
					"beakerController", beaker,
					"boostsController", go.GetComponent<BoostsController>(),
					"chestController", chests,
					"currencyController", currency,
					"eggDataController", eggData,
					"iapController", go.GetComponent<IAPController>(),
					"iPhoneXCheck", resolution,
					"labScreen", lab,
					"mapController", go.GetComponent<MapController>(),
					"notificationController", Object.FindObjectOfType<LocalNotificationController>(),
					"researchController", research,
					"saveLoadDC", saveLoad,
					"soundManager", sound,
					"tapController", tapper,
					"tutorialController", tutorial,
					"uIScreenManager", screens,
					"zombieDataController", go.GetComponent<ZombieDataController>(),
					"debugMenu", debugMenu,
					"hulkController", hulk);
				// The achievement controller is given the options screen it works with.
				Set(achievements, "optionsScreen", options);
				// These Find calls are the Builder's own canvas search, not the host's. Find
				// throws if BottomBar or TopBar is missing, and TopBar is passed twice, once in
				// the list and once as topBarUI.
				Set(resolution, "allScaleableUI", new[] { main.gameObject, Find("BottomBar"), Find("TopBar") }, "topBarUI", Find("TopBar"));
			}

			/// <summary>
			/// Find walks the canvas and its descendants, inactive ones included, and returns the
			/// first object with exactly that name. Names such as "Close" occur many times, so it
			/// is only used for names that are unique.
			/// </summary>
			private GameObject Find(string name)
			{
				foreach (Transform t in canvas.GetComponentsInChildren<Transform>(true))
				{
					if (t.name == name)
					{
						return t.gameObject;
					}
				}
				// An unknown name stops the build at once with the name in the exception, rather
				// than leaving a field null.
				throw new KeyNotFoundException(name);
			}

			// ---- Prefabs used by the scene's controllers ----

			private void BuildPrefabs()
			{
				// The reward template is a 200×60 UI object. Its brain and toxin images share the
				// same spot, 80 units left of the label.
				rewardGained = Ui("RewardGained", prefabs.transform, 0f, 0f, 200f, 60f);
				Set(rewardGained.Add<RewardGained>(),
					"label", Label("RewardLabel", rewardGained.transform, "+0"),
					"brainImage", Img("RewardBrain", rewardGained.transform, -80f),
					"toxinImage", Img("RewardToxin", rewardGained.transform, -80f),
					"brainsGoal", new Vector3(0f, 300f, 0f),
					"toxinGoal", new Vector3(0f, 300f, 0f));

				// The explosion reward has only a brain image, and its brainsGoal (0, 500) is
				// higher than the plain reward's 300.
				explosionReward = Ui("ExplosionReward", prefabs.transform, 0f, 0f, 200f, 60f);
				Set(explosionReward.Add<ExplosionRewardGained>(),
					"label", Label("ExplosionLabel", explosionReward.transform, "0"),
					"brainImage", Img("ExplosionBrain", explosionReward.transform, -80f),
					"brainsGoal", new Vector3(0f, 500f, 0f));

				// The drip is a 20×30 image. Its three start points lie 30 units apart at the same
				// height of 160, and its targetY is 0.
				drip = Img("Drip", prefabs.transform, 0f, 0f, 20f, 30f).gameObject;
				Set(drip.Add<Drip>(),
					"pos1", new Vector3(-30f, 160f, 0f),
					"pos2", new Vector3(0f, 160f, 0f),
					"pos3", new Vector3(30f, 160f, 0f),
					"targetY", 0f,
					"dripSpeed", 160f);

				// A chest's button is wired by ChestController when the chest is put in a slot.
				Button chestButton = Btn("Chest", prefabs.transform, 0f, 0f, null, 120f, 120f);
				// chestPrefab points at the chest's own object. Instantiate remaps such
				// references, so a copy's ChestBase points at the copy, the remapping
				// PersistentCall also relies on.
				Set(chestButton.gameObject.Add<ChestBase>(), "chestPrefab", chestButton.gameObject, "chestSprite", Art("Chest"));
				chest = chestButton.gameObject;
			}

			// ---- Scenery ----

			private void BuildScenery()
			{
				// The background covers the whole canvas. FollowMainScreen gets the canvas as its
				// parentRect and the background's GUIAnim as the one it moves out.
				GameObject background = Img("Background", canvas, 0f, 0f, 1080f, 1920f).gameObject;
				GUIAnimFREE slide = background.Add<GUIAnimFREE>();
				// m_ScaleOriginal is set to one here, as on every GUIAnimFREE this builder makes.
				slide.m_ScaleOriginal = Vector3.one;
				Set(background.Add<FollowMainScreen>(), "parentRect", canvas, "moveScreenOut", slide);

				Transform scenery = Ui("Scenery", canvas, 0f, 0f, 1080f, 1920f).transform;

				// The sky is a world-space layer a hundredth of the canvas's scale, as the birds'
				// speed (two world units a second) is meant for.
				Transform sky = Ui("Sky", scenery, 0f, 0f, 1080f, 1920f).transform;
				// At a scale of 0.01, one local unit of the sky is a hundredth of a canvas unit. A
				// bird's trip from x 700 to -700 is therefore 14 world units, about seven seconds
				// at two units a second.
				sky.localScale = new Vector3(0.01f, 0.01f, 1f);
				BasicBirdSpriteController[] birds = new BasicBirdSpriteController[3];
				for (int i = 0; i < birds.Length; i++)
				{
					// Bird i starts at y 600 + 60i, giving 600, 660 and 720, and heads for y 700 +
					// 60i. Each bird rises 100 units while it crosses.
					Image bird = Img("Bird" + (i + 1), sky, 700f, 600f + 60f * i, 60f, 40f);
					birds[i] = bird.gameObject.Add<BasicBirdSpriteController>();
					Set(birds[i], "birdSprites", Arts("Bird_", 4), "timeBetween", 0.1f, "destinationPosition", new Vector3(-700f, 700f + 60f * i, 0f), "birdImage", bird, "onlyXAxis", false);
				}
				// The mouse runs at a fixed y of -650, and onlyXAxis is true. Its start and
				// destination differ only in x.
				Image mouse = Img("Mouse", sky, 700f, -650f, 40f, 30f);
				BasicBirdSpriteController mouseRun = mouse.gameObject.Add<BasicBirdSpriteController>();
				Set(mouseRun, "birdSprites", Arts("Mouse_", 2), "timeBetween", 0.15f, "destinationPosition", new Vector3(-700f, -650f, 0f), "birdImage", mouse, "onlyXAxis", true);

				Image eyes = Img("SpookyEyes", scenery, -380f, -80f, 80f, 30f);
				// The eyes start with a y scale of 0. The host's Show and its "not showing" check
				// both treat a zero scale as hidden, until the eyes' controller changes it.
				eyes.transform.localScale = new Vector3(1f, 0f, 1f);
				BasicSpookyEyesController eyesController = eyes.gameObject.Add<BasicSpookyEyesController>();
				Set(eyesController, "rectTrans", eyes.rectTransform);
				// BirdManager on the scenery object gets all three birds, the mouse and the eyes.
				Set(scenery.gameObject.Add<BirdManager>(), "birds", birds, "mouse", mouseRun, "spookyEyes", eyesController);

				GameObject trees = Ui("Trees", scenery, 0f, 500f, 1080f, 300f);
				RectTransform[] treeRects = new RectTransform[3];
				for (int i = 0; i < treeRects.Length; i++)
				{
					// The three trees stand at x -400, 0 and 400 across the 1080-wide Trees strip.
					treeRects[i] = Img("Tree" + (i + 1), trees.transform, -400f + 400f * i, 0f, 150f, 300f).rectTransform;
				}
				Set(trees.Add<TreeDanceLol>(), "trees", treeRects, "speed", 1f);

				Set(Img("Balloon", scenery, 400f, 750f, 120f, 160f).gameObject.Add<MoveBalloonBox>(), "xSpeed", 30f, "ySpeed", 20f, "yMax", 20f, "yMin", 20f, "zRotationSpeed", 5f);
				// The two saws have rotation speeds of opposite sign about z.
				Set(Img("Saw1", scenery, -450f, 300f, 120f, 120f).gameObject.Add<SuperSimpleRotateSaw>(), "rotationSpeed", new Vector3(0f, 0f, -180f));
				Set(Img("Saw2", scenery, 450f, 300f, 120f, 120f).gameObject.Add<SuperSimpleRotateSaw>(), "rotationSpeed", new Vector3(0f, 0f, 180f));
				Image sign = Img("Sign", scenery, -300f, 420f, 160f, 80f);
				// The sign starts at 15 degrees, midway between rotateFrom's 5 and rotateTo's 25.
				sign.transform.eulerAngles = new Vector3(0f, 0f, 15f);
				Set(sign.gameObject.Add<RotateHelper>(), "rotateFrom", new Vector3(0f, 0f, 5f), "rotateTo", new Vector3(0f, 0f, 25f), "speed", 1f);
				GameObject cog = Img("PumpCog", scenery, 450f, -150f, 80f, 80f).gameObject;
				// The cog animates itself: objectToAnimate is its own object.
				Set(cog.Add<LoadingAnimation>(), "objectToAnimate", cog, "whereTo", new Vector3(0f, -140f, 0f), "time", 1f);
			}

			// ---- Pods ----

			private void BuildPods()
			{
				// The Pods area is 1080×1400, centred 200 units above the middle of MainScreen.
				Transform pods = Ui("Pods", main, 0f, 200f, 1080f, 1400f).transform;
				// One skin loader is shared by all ten pods.
				ZombieSkinHolderLoader loader = Plain("SkinLoader", pods).Add<ZombieSkinHolderLoader>();
				// Every array holds four sprites named prefix_0 to prefix_3. Art returns one
				// sprite per name, so "Head_0" here is the same object as a body part's starting
				// sprite.
				Set(loader,
					"whiteSleeve", Arts("WhiteSleeve_", 4), "torso", Arts("Torso_", 4), "Rs", Arts("RightArm_", 4),
					"purps", Arts("Purple_", 4), "meleeLegs", Arts("Legs_", 4), "heads", Arts("Head_", 4),
					"hair", Arts("Hair_", 4), "frontHand", Arts("FrontHand_", 4), "Forearm", Arts("Forearm_", 4),
					"def", Arts("Default_", 4), "crawl", Arts("Crawl_", 4), "blu", Arts("Blue_", 4),
					"black", Arts("Black_", 4), "back", Arts("BackArm_", 4), "other", Arts("Eye_", 4));
				// These names are used both for the body-part children and, with "_0" added, for
				// their first sprites. "Legs_0" and "BackArm_0" are entries of the meleeLegs and
				// back arrays.
				string[] parts = { "Head", "Torso", "Hair", "Forearm", "FrontHand", "Legs", "BackArm" };

				SingleLevelController[] all = new SingleLevelController[10];
				for (int i = 0; i < all.Length; i++)
				{
					string n = "Pod" + i;
					// Pod i is at y 630 - 140i, so pod 0 is at 630 and pod 9 at -630. Each pod is
					// 130 tall, which leaves 10 units between pods.
					Button podButton = Btn(n, pods, 0f, 630f - 140f * i, null, 1000f, 130f);
					GameObject pod = podButton.gameObject;
					SingleLevelController level = pod.Add<SingleLevelController>();
					UI_ZombieLevelController row = pod.Add<UI_ZombieLevelController>();
					// PressPod is bound as a method group, and level already exists here.
					podButton.On(level.PressPod);

					// Built and unbuilt share the same 200×130 spot on the left of the pod. They
					// are handed to the level as builtPodObject and unbuiltPodObject.
					GameObject built = Ui(n + "Built", pod.transform, -380f, 0f, 200f, 130f);
					GameObject zombie = Plain(n + "Zombie", built.transform);
					GameObject[] bodyParts = new GameObject[parts.Length];
					for (int p = 0; p < parts.Length; p++)
					{
						bodyParts[p] = Plain(parts[p], zombie.transform);
						// Each part's SpriteRenderer starts on its part's "_0" sprite.
						bodyParts[p].Add<SpriteRenderer>().sprite = Art(parts[p] + "_0");
					}
					ZombieBodyPartHolder holder = zombie.Add<ZombieBodyPartHolder>();
					// bodyParts is a public field, set directly in the order of parts.
					holder.bodyParts = bodyParts;
					// Rewards are spawned under this 100×100 object, 60 units above the built pod.
					Transform rewards = Ui(n + "Rewards", built.transform, 0f, 60f).transform;
					GameObject unbuilt = Ui(n + "Unbuilt", pod.transform, -380f, 0f, 200f, 130f);
					Label(n + "BuildLabel", unbuilt.transform, "Build");

					// The cost label and the Upgrade button made below share the spot at x 380.
					Text cost = Label(n + "Cost", pod.transform, "", 380f, 0f, 200f, 60f);
					Text perSec = Label(n + "PerSecLabel", pod.transform, "0", 100f, -30f, 250f, 50f);
					// Both tweens start from scale one, the labels' resting scale.
					TweenScale costTween = cost.gameObject.Add<TweenScale>();
					costTween.from = Vector3.one;
					TweenScale perSecTween = perSec.gameObject.Add<TweenScale>();
					perSecTween.from = Vector3.one;
					// The pod itself asks to be built or levels up; the row's upgrade button does
					// the same and is only pressable while the levels can be paid for.
					Button upgrade = Btn(n + "Upgrade", pod.transform, 380f, 0f, null, 220f, 110f);
					// The Upgrade button runs the same PressPod as the pod itself. The host's
					// press on "Pod3Upgrade" and on "Pod3" therefore reach the same handler.
					upgrade.On(level.PressPod);
					Set(row,
						"upgradeCost", cost,
						"plusVisual", Img(n + "Plus", pod.transform, 460f, 0f, 40f, 40f).gameObject,
						"mainUpgradeButton", upgrade,
						"headSprite", Img(n + "Head", pod.transform, -200f, 0f, 80f, 80f),
						"hairSprite", Img(n + "Hair", pod.transform, -200f, 40f, 80f, 30f),
						"tweenScale", costTween,
						"perSecTweenScale", perSecTween,
						"upgradeArrow", Img(n + "Arrow", pod.transform, 280f, 0f, 40f, 40f),
						"backgroundButton", upgrade.image);
					// depthLevel matches the pod's index, and so its place in allLevelControllers.
					Set(level,
						"depthLevel", i,
						"uiLevelController", row,
						"podLevelLabel", Label(n + "LevelLabel", pod.transform, "0", 100f, 30f, 250f, 50f),
						"perSecLabel", perSec,
						"builtPodObject", built,
						"unbuiltPodObject", unbuilt,
						"explosionReward", explosionReward,
						"rewardParent", rewards,
						"bodyPartHolder", holder,
						"skinLoader", loader);
					all[i] = level;
				}
				// allLevelControllers is a public array, with entry i being Pod i.
				gc.allLevelControllers = all;

				// The next pod's price; once every pod is built it turns into the way to the map.
				GameObject next = Ui("NextPodPrice", main, 0f, -560f, 600f, 100f);
				// The next-site button sits inside the price object and is handed over as
				// mapScreenObject.
				Button nextSite = Btn("NextSiteButton", next.transform, 0f, 0f, null, 400f, 100f);
				// The lambda reads screens when it is pressed, not when it is wired.
				nextSite.On(() => screens.SpawnMapScreen());
				Set(next.Add<NextUnownedLevelPrice>(),
					"pickaxeImage", Img("Pickaxe", next.transform, -200f, 0f, 60f, 60f),
					"priceLabel", Label("NextPodPriceLabel", next.transform, "", 0f, 0f),
					"brainImage", Img("NextPodBrain", next.transform, 200f, 0f, 60f, 60f),
					"canAffordTextColour", white,
					"canNotAffordTextColour", red,
					"mapScreenObject", nextSite.gameObject,
					"mapScreenObjectText", Label("NextSiteLabel", nextSite.transform, ""));
			}

			// ---- The tapper ----

			private void BuildTapper()
			{
				// The Tapper is a 200×200 button at (0, -380) on MainScreen.
				Button tap = Btn("Tapper", main, 0f, -380f, null, 200f, 200f);
				tapper = tap.gameObject.Add<TapMeisterGeneral>();
				// A click runs Tap. The host's press command produces that click, while its hold
				// and release commands send the pointer down and up that the trigger below turns
				// into DragStartedInnit and DragEndedInnit.
				tap.On(tapper.Tap);
				DragEventTrigger drag = tap.gameObject.Add<DragEventTrigger>();
				// OnEvent drops the event data and calls the handler with no arguments.
				OnEvent(drag, EventTriggerType.PointerDown, tapper.DragStartedInnit);
				OnEvent(drag, EventTriggerType.PointerUp, tapper.DragEndedInnit);

				// There are three emitters of five particles each. Each particle lasts one second
				// and uses the Rock_0 to Rock_2 sprites.
				SpriteParticlesEmitter[] emitters = new SpriteParticlesEmitter[3];
				for (int i = 0; i < emitters.Length; i++)
				{
					emitters[i] = Ui("TapParticles" + (i + 1), tap.transform, 0f, 0f, 10f, 10f).Add<SpriteParticlesEmitter>();
					emitters[i].sprites = Arts("Rock_", 3);
					emitters[i].particleAmount = 5;
					emitters[i].particleLifespan = 1f;
					emitters[i].dissipate = true;
					// A sparse direction of (0, 1) points straight up.
					emitters[i].sparseDirection = new Vector2(0f, 1f);
				}
				// The chest fill bar is a Filled image that starts empty.
				Image fill = Img("ChestFillBar", main, 0f, -500f, 600f, 30f);
				fill.type = Image.Type.Filled;
				fill.fillAmount = 0f;
				Set(tapper,
					"reward", rewardGained,
					"rewardObjectParentTrans", Ui("TapRewards", main, 0f, -250f).transform,
					"dragEventThing", drag,
					"fillbar", fill,
					"particleEmit1", emitters[0],
					"particleEmit2", emitters[1],
					"particleEmit3", emitters[2]);

				// The ground image follows the tapper's transform.
				Set(Img("TapperGround", main, 0f, -480f, 200f, 20f).gameObject.Add<FollowTapMoveTransform>(), "toFollow", tap.transform);
			}

			// ---- The goop beaker and pump ----

			private void BuildBeaker()
			{
				// The beaker is a 160×240 image at (380, -380), level with the tapper.
				GameObject go = Img("Beaker", main, 380f, -380f, 160f, 240f).gameObject;
				// The hold trigger maps pointer down and up to BeakerController's BeginDrag and
				// EndDrag. These are what the host's hold and release commands send.
				HoldBeakerEventTrigger hold = go.Add<HoldBeakerEventTrigger>();
				beaker = go.Add<BeakerController>();
				OnEvent(hold, EventTriggerType.PointerDown, beaker.BeginDrag);
				OnEvent(hold, EventTriggerType.PointerUp, beaker.EndDrag);
				// The beaker's fill is a Filled image that starts at 0.
				Image fill = Img("BeakerFill", go.transform, 0f, 0f, 140f, 220f);
				fill.type = Image.Type.Filled;
				fill.fillAmount = 0f;
				Set(beaker,
					"fillSprite", fill,
					"holdTrigger", hold,
					"deathPuff", Ui("DeathPuff", go.transform).Add<ParticleSystem>(),
					"reward", rewardGained,
					"rewardObjectParentTrans", Ui("BeakerRewards", go.transform, 0f, 140f).transform);

				// The drip parent sits at the same local point of MainScreen as the beaker.
				Set(gc, "dripPrefab", drip, "dripParent", Ui("Drips", main, 380f, -380f).transform);
				GameObject pump = Ui("Pump", main, 380f, -160f, 130f, 60f);
				Set(pump.Add<BasicPumpAction>(), "pumpImage", Img("PumpImage", pump.transform, 0f, 0f, 130f, 40f), "speed", 10f);
			}

			// ---- The hulk ----

			private void BuildHulk()
			{
				// The hulk starts at x -700, beyond MainScreen's left edge at -540. That is 450
				// units from its goalPos at -250, and offscreenRight at 700 is past the right
				// edge.
				Image body = Img("Hulk", main, -700f, 100f, 200f, 300f);
				hulk = body.gameObject.Add<BasicHulkController>();
				// The Animator carries the Attack clip's event that calls HitBuilding.
				Animator animator = body.gameObject.Add<Animator>();
				// The Attack clip smashes the building a second in, and again every two seconds.
				animator.AddClipEvent("Attack", 1f, "HitBuilding", 2f);
				Set(hulk,
					"hulkObject", body.gameObject,
					"hulkAnimator", animator,
					"goalPos", new Vector3(-250f, 100f, 0f),
					"offscreenRight", new Vector3(700f, 100f, 0f),
					"walkSpeed", 250f);

				// The shadow's y of -60 equals the hulk's y of 100 plus the offset of -160.
				Set(Img("HulkShadow", main, -700f, -60f, 200f, 30f).gameObject.Add<FollowLayerBleh>(), "which", body.transform, "worldCam", cam, "my", cam, "offset", new Vector3(0f, -160f, 0f));
			}

			// ---- Top and bottom bars ----

			private void BuildBars()
			{
				// The top bar is centred at y 880 and is 160 tall, so it runs from 800 to the
				// canvas's top edge at 960.
				Transform top = Ui("TopBar", canvas, 0f, 880f, 1080f, 160f).transform;
				Set(gc, "brainsLabel", Label("BrainsLabel", top, "0", -300f, 20f));
				Button skullBar = Btn("SkullBar", top, 300f, 20f, null, 300f, 80f);
				// The skull bar opens the boosts screen with true, while the starter-pack offer
				// and the Shop button pass false.
				skullBar.On(() => screens.SpawnBoostsScreen(true));
				Set(gc, "skullsLabel", Label("SkullsLabel", skullBar.transform, "0"));
				// The caption starts empty, and its LocHelper fills it from the key word_Skulls.
				Localised(Label("SkullsCaption", skullBar.transform, "", 0f, -50f).gameObject, "word_Skulls");
				Set(currency,
					"rewardObject", rewardGained,
					"rewardObjectParentTransform", Ui("CurrencyRewards", top, -300f, -60f).transform,
					"currencyPerSecLabel", Label("PerSecLabel", top, "", -300f, -40f),
					"totalCandyLabel", Label("CandyLabel", top, "0", 0f, -40f));

				Button starter = Btn("StarterPackOffer", top, 0f, 40f, "Starter pack", 200f, 80f);
				starter.On(() => screens.SpawnBoostsScreen(false));
				starter.gameObject.Add<ScaleyButton>();
				GUIAnimFREE starterAnim = starter.gameObject.Add<GUIAnimFREE>();
				starterAnim.m_ScaleOriginal = Vector3.one;
				// startPassiveOnAwake lets the offer's passive animation begin when its object
				// wakes.
				Set(starter.gameObject.Add<UIAnimPassiveHelper>(), "animator", starterAnim, "startPassiveOnAwake", true);
				Set(gc, "starterPackOffer", starter.gameObject);

				// The bottom bar is centred at y -860 and 200 tall, spanning from -960 to -760.
				// Its first row of buttons sits 40 above the centre and its second row 50 below.
				Transform bottom = Ui("BottomBar", canvas, 0f, -860f, 1080f, 200f).transform;
				Button labButton = Btn("LabButton", bottom, -450f, 40f, "Lab", 120f, 100f);
				// The lambda reads lab when pressed, because lab is only set later by BuildLab.
				// Method groups such as gc.ToggleLevelUpTimes bind when wired instead, so those
				// components must exist first.
				labButton.On(() => lab.OpenScreen());
				// The research notification starts inactive, and gc gets it through a public
				// field.
				GameObject researchNote = Img("ResearchNotification", labButton.transform, 50f, 40f, 30f, 30f, false).gameObject;
				researchNote.Add<ShakeyButton>();
				gc.researchNotificationObject = researchNote;
				Btn("ResetButton", bottom, -330f, 40f, "Reset", 120f, 100f).On(() => screens.SpawnResetPopup());
				Button map = Btn("MapButton", bottom, -210f, 40f, "Map", 120f, 100f);
				map.On(() => screens.SpawnMapScreen());
				// Btn made a "Label" child because text was given. LocHelper then replaces "Map"
				// with the text for title_Map.
				Localised(map.transform.Find("Label").gameObject, "title_Map");

				Button eggButton = Btn("EggButton", bottom, -90f, 40f, "Eggs", 120f, 100f);
				eggButton.On(() => screens.SpawnEggScreen());
				// The egg-ready badge starts inactive on the egg button.
				GameObject eggReady = Img("EggReady", eggButton.transform, 50f, 40f, 30f, 30f, false).gameObject;
				eggReady.Add<ScaleyIcons>();
				Set(eggData,
					"smallEggFore", Img("SmallEggFore", eggButton.transform, 0f, 0f, 60f, 80f),
					"smallEggBack", Img("SmallEggBack", eggButton.transform, 0f, 0f, 80f, 80f),
					"eggReadyObject", eggReady);

				Btn("BoostsButton", bottom, 30f, 40f, "Shop", 120f, 100f).On(() => screens.SpawnBoostsScreen(false));
				Button levelUpTimes = Btn("LevelUpTimesButton", bottom, 150f, 40f, null, 120f, 100f);
				// gc.ToggleLevelUpTimes is bound now, and the label it drives starts at "x1".
				levelUpTimes.On(gc.ToggleLevelUpTimes);
				Set(gc, "levelUpTimesLabel", Label("LevelUpTimesLabel", levelUpTimes.transform, "x1"));
				Button wolves = Btn("WolvesButton", bottom, 270f, 40f, "Wolves", 120f, 100f);
				wolves.On(ads.WatchAd);
				Image glow = Img("WolvesGlow", wolves.transform, 0f, 0f, 140f, 120f);
				Set(glow.gameObject.Add<PulseButton>(), "theImage", glow, "theColour", new Vector3(1f, 0.9f, 0.2f), "glowSpeed", 0.05f);
				// The Options button gets no handler here. BuildOptions finds it by name and wires
				// it.
				Btn("OptionsButton", bottom, 450f, 40f, "Options", 120f, 100f);

				// The second row holds four 160-wide buttons at x -360, -180, 0 and 180.
				Btn("NotificationsButton", bottom, -360f, -50f, "Notifications", 160f, 60f).On(() => screens.SpawnNotificationsPopup());
				Btn("AppOnboardButton", bottom, -180f, -50f, "Free gift", 160f, 60f).On(() => screens.SpawnAOBPopup());
				Btn("EventButton", bottom, 0f, -50f, "Event", 160f, 60f).On(() => screens.SpawnEventScreen());
				Btn("AdventButton", bottom, 180f, -50f, "Advent", 160f, 60f).On(() => screens.SpawnXMasScreen());
			}

			// ---- The research lab ----

			// Each item's children are the next three in the list (item i opens 3i+1 to 3i+3), so the
			// list is the tree read tier by tier; the tier is the depth.
			private static readonly string[] researchIds =
			{
				"pumperOn",
				"getShovel", "zombie1_10", "tapx2",
				"zombie2_10", "zombie3_10", "zombieall_10", "tap2x2", "lightningOn", "goopAmountx10", "wolvesDuration1", "pumperSpeed1.5", "chestMultiplier1",
				"zombie4_10", "zombie5_10", "zombie6_10", "zombie7_10", "zombie8_10", "zombie9_10", "zombie10_10", "zombieall_10_2", "zombieall_20",
				"tap3x2", "tap4x2", "lightningx2", "goopExtractx2", "fallRate10", "zombieMoveSpeed5", "wolvesDuration2", "pumperSpeed1.75", "chestMultiplier2",
				"unlockSkulls", "researchCostReduction", "caveIn_1", "zombie1_100", "zombie2_100", "zombie3_100", "tap5x2", "goopAmountx20", "fallRate20",
				"zombie4_100", "zombie5_100", "zombie6_100", "zombie7_100", "zombie8_100", "zombie9_100", "zombie10_100", "zombieall_100", "tap6x2",
				"lightningx10", "pumperSpeed2", "chestMultiplier3", "caveIn_2"
			};

			// First-level price per tier; each tree upgrade's level costs a thousand times more.
			private static readonly double[] tierCost = { 25, 500, 10000, 500000, 50000000 };

			/// <summary>
			/// The lab is a full-canvas panel that starts inactive and at zero scale. Its
			/// TweenScale grows it from zero to one and calls WhenFinished when done.
			/// </summary>
			private void BuildLab()
			{
				GameObject panel = Img("LabScreen", canvas, 0f, 0f, 1080f, 1920f, false).gameObject;
				panel.transform.localScale = Vector3.zero;
				lab = panel.Add<LabScreen>();
				TweenScale tween = panel.Add<TweenScale>();
				tween.from = Vector3.zero;
				tween.to = Vector3.one;
				tween.AddOnFinished(lab.WhenFinished);

				Label("LabTitle", panel.transform, "Research Lab", 0f, 850f);
				// The hint's text comes from lab_pcntMore, with 10 as its additional number.
				Localised(Label("LabHint", panel.transform, "", 0f, 780f).gameObject, "lab_pcntMore", 10);
				Btn("Close", panel.transform, 450f, 850f, "X", 100f, 100f).On(lab.CloseScreen);
				Btn("UpgradeAllButton", panel.transform, -300f, -850f, "Upgrade all", 300f, 100f).On(lab.UpgradeAllAvailable);
				// The tree-upgrade button and the upgrade panel both start inactive.
				Button treeButton = Btn("UpgradeTreeButton", panel.transform, 300f, -850f, "Upgrade tree", 300f, 100f, false);
				treeButton.On(lab.OpenUpgradePanel);
				GameObject upgrade = Img("UpgradePanel", panel.transform, 0f, 0f, 800f, 600f, false).gameObject;
				Text upgradeCost = Label("UpgradeCostLabel", upgrade.transform, "", 0f, 100f);
				Button buy = Btn("UpgradeBuyButton", upgrade.transform, 0f, -100f, "Upgrade", 300f, 100f);
				buy.On(lab.UpgradeResearchTree);
				Btn("CloseUpgradePanel", upgrade.transform, 350f, 250f, "X", 80f, 80f).On(lab.CloseUpgradePanel);

				GameObject scroll = Ui("ResearchScroll", panel.transform, 0f, 0f, 1000f, 1500f);
				ScrollRect scrollRect = scroll.Add<ScrollRect>();
				// The scroll content is 3000 tall, twice the 1500-tall view.
				Transform content = Ui("Content", scroll.transform, 0f, 0f, 1000f, 3000f).transform;
				scrollRect.content = (RectTransform)content;
				Set(lab,
					"labObject", panel,
					"tweenScale", tween,
					"upgradePanel", upgrade,
					"upgradePanelCostText", upgradeCost,
					"upgradePanelBuyButton", buy,
					"scrollRect", scrollRect,
					"upgradeTreeButton", treeButton.gameObject);

				ResearchItem[] items = new ResearchItem[researchIds.Length];
				// perTier counts the items placed so far in each tier, which gives each item its
				// column.
				int[] perTier = new int[tierCost.Length];
				for (int i = 0; i < items.Length; i++)
				{
					// Indices 1 to 3 are tier 1, 4 to 12 tier 2 and 13 to 39 tier 3, matching the
					// children rule 3i+1 to 3i+3. The 53 ids leave 13 items, 40 to 52, in tier 4.
					int tier = i == 0 ? 0 : i < 4 ? 1 : i < 13 ? 2 : i < 40 ? 3 : 4;
					int column = perTier[tier]++;
					// Eight items fit in a row, and a tier drops 300 units for each tier level.
					// For example, item 21 (zombieall_10_2) is tier 3, column 8, which puts it at
					// x -450 and y 1400 - 900 - 130 = 370.
					Button b = Btn("Research_" + researchIds[i], content, -450f + 130f * (column % 8), 1400f - 300f * tier - 130f * (column / 8), null, 120f, 120f);
					ResearchItem item = b.gameObject.Add<ResearchItem>();
					// item is declared inside the loop, so each button's lambda selects its own
					// item.
					b.On(() => lab.SelectResearchItem(item));
					// Four level pips start inactive under each item.
					GameObject[] levels = new GameObject[4];
					for (int l = 0; l < levels.Length; l++)
					{
						levels[l] = Img("Level" + (l + 1), b.transform, -45f + 30f * l, -50f, 20f, 20f, false).gameObject;
					}
					// Tier 2's base of 10000 gives Cost1 to Cost4 of 1e4, 1e7, 1e10 and 1e13.
					double cost = tierCost[tier];
					// Only the root item, index 0, starts with IsAvailable true.
					Set(item,
						"ID", researchIds[i],
						"NameDescripion", researchIds[i],
						"isOwnedCheckbox", Img("Owned", b.transform, 40f, 40f, 30f, 30f, false).gameObject,
						"costText", Label("Cost", b.transform, "", 0f, -30f, 120f, 30f),
						"nameText", Label("Name", b.transform, "", 0f, 30f, 120f, 30f),
						"levelIndicators", levels,
						"Cost1", cost, "Cost2", cost * 1e3, "Cost3", cost * 1e6, "Cost4", cost * 1e9,
						"Tier", tier,
						"IsAvailable", i == 0);
					items[i] = item;
				}
				// Side s links to child 3i+1+s, so BottomCenterLink goes to the first child and
				// BottomRightLink to the third.
				string[] sides = { "BottomCenterLink", "BottomLeftLink", "BottomRightLink" };
				for (int i = 0; i < items.Length; i++)
				{
					for (int s = 0; s < sides.Length; s++)
					{
						// Item 4 links to 13, 14 and 15. Item 17 links to 52 only; 53 and 54 are
						// out of range, so those linkers get null. Items from 18 on get three null
						// links.
						int child = 3 * i + 1 + s;
						GameObject link = Ui(sides[s], items[i].transform, -40f + 40f * s, -70f, 10f, 40f);
						ResearchLinker linker = link.Add<ResearchLinker>();
						Set(linker,
							"greyLinker", Img("Grey", link.transform, 0f, 0f, 10f, 40f),
							"yellowLinker", Img("Yellow", link.transform, 0f, 0f, 10f, 40f, false).gameObject,
							"linkedItem", child < items.Length ? items[child] : null);
						// The linker goes into the item field named after its side, which Set
						// checks exists.
						Set(items[i], sides[s], linker);
					}
				}
				// The research list keeps the tree order of researchIds.
				research.allResearchItems = new List<ResearchItem>(items);
			}

			// ---- Options ----

			private void BuildOptions()
			{
				// The holder is active and tiny. The real panel inside starts inactive and is
				// toggled by the Options button.
				GameObject holder = Ui("OptionsScreen", canvas, 0f, 0f, 10f, 10f);
				options = holder.Add<OptionsScreenController>();
				GameObject panel = Img("OptionsPanel", holder.transform, 0f, 0f, 900f, 1200f, false).gameObject;
				Transform p = panel.transform;
				Label("OptionsTitle", p, "Options", 0f, 520f);
				Button soundButton = Btn("SoundButton", p, 0f, 350f, null, 200f, 100f);
				soundButton.On(options.ToggleSound);
				Btn("CreditsButton", p, 0f, 200f, "Credits", 300f, 100f).On(options.OpenCreditsScreen);
				Button achievementsButton = Btn("AchievementsButton", p, 0f, 50f, "Achievements", 300f, 100f);
				achievementsButton.On(options.OpenAchievementsScreen);
				Button quit = Btn("QuitButton", p, 0f, -100f, "Quit", 300f, 100f);
				quit.On(options.QuitApplicationBro);
				Btn("ChatButton", p, -200f, -250f, "Chat", 200f, 100f).On(options.PressChatButton);
				Btn("DiscordButton", p, 200f, -250f, "Discord", 200f, 100f).On(options.PressDiscordButton);
				// Closing only deactivates the panel. The holder and its controller stay active.
				Btn("CloseOptions", p, 380f, 520f, "X", 100f, 100f).On(() => panel.SetActive(false));

				// This is Find over the canvas, so it throws if BuildBars hasn't made
				// OptionsButton yet.
				Transform optionsButton = Find("OptionsButton").transform;
				// The Options button flips the panel: a press on a hidden panel shows it, and a
				// press on a shown one hides it.
				optionsButton.GetComponent<Button>().On(() => panel.SetActive(!panel.activeSelf));
				GameObject note = Img("AchievementNotification", optionsButton, 50f, 40f, 30f, 30f, false).gameObject;
				note.Add<GUIAnimFREE>().m_ScaleOriginal = Vector3.one;
				// The options screen's markers all start inactive on the Options button or the
				// Achievements button.
				Set(options,
					"soundOnSprite", Img("SoundOn", p, 0f, 0f, 10f, 10f, false),
					"soundOffSprite", Img("SoundOff", p, 0f, 0f, 10f, 10f, false),
					"soundSprite", soundButton.image,
					"mainNotificationSymbol", Img("OptionsNotification", optionsButton, -50f, 40f, 30f, 30f, false).gameObject,
					"achievementNotificationSymbol", note,
					"achievementNotificationGlow", Img("AchievementGlow", optionsButton, 0f, 0f, 140f, 120f, false).gameObject,
					"exitOnAndroid", quit.gameObject,
					"exclamationMark", Img("Exclamation", achievementsButton.transform, 130f, 0f, 30f, 30f, false).gameObject);
			}

			// ---- Tutorial ----

			private void BuildTutorial()
			{
				// The tutorial panel covers the canvas and starts inactive.
				GameObject panel = Ui("Tutorial", canvas, 0f, 0f, 1080f, 1920f, false);
				Text text = Label("TutorialText", panel.transform, "", 0f, 300f, 900f, 200f);
				// With raycastTarget off, the text doesn't catch presses meant for what lies under
				// it.
				text.raycastTarget = false;
				UITextTypeWriter writer = text.gameObject.Add<UITextTypeWriter>();
				Set(writer, "txt", text);
				GameObject arrow = Ui("TutorialArrow", panel.transform, 0f, 0f, 80f, 80f);
				ArrowController arrowController = arrow.Add<ArrowController>();
				Set(arrowController,
					"arrowAssetRT", Img("ArrowImage", arrow.transform, 0f, 0f, 80f, 80f).rectTransform,
					"pulse", Ui("ArrowPulse", arrow.transform).Add<ParticleSystem>());
				// Where each step points: tapper, beaker, lab button, the root research, the same,
				// the lab's close button; the screens of the later steps carry their own arrows.
				Vector3[] targets =
				{
					new Vector3(0f, -260f, 0f), new Vector3(380f, -240f, 0f), new Vector3(-450f, -740f, 0f),
					new Vector3(-450f, 580f, 0f), new Vector3(-450f, 580f, 0f), new Vector3(450f, 930f, 0f)
				};
				// The targets sit above the objects they point at in canvas units. The tapper at
				// (0, -380) gets (0, -260), and the lab's close button at (450, 850) gets (450,
				// 930).
				Set(tutorial, "arrow", arrowController, "typeWriter", writer, "tutorialPanel", panel, "arrowTargets", targets);

				// The message box starts at zero scale, and its move-in ends at the same y of 600
				// where it is placed.
				GameObject box = Img("MessageBox", canvas, 0f, 600f, 800f, 150f).gameObject;
				box.transform.localScale = Vector3.zero;
				GUIAnimFREE boxAnim = box.Add<GUIAnimFREE>();
				boxAnim.m_ScaleOriginal = Vector3.one;
				boxAnim.m_MoveIn.EndPos = new Vector3(0f, 600f, 0f);
				Set(box.Add<MessageBoxController>(), "message", Label("MessageText", box.transform, "", 0f, 0f, 780f, 130f), "animator", boxAnim);
			}

			// ---- Chests ----

			private void BuildChests()
			{
				// The four chest slots are 260 apart, at x -390, -130, 130 and 390 on a row 700
				// below MainScreen's centre.
				Transform slots = Ui("ChestSlots", main, 0f, -700f, 1080f, 140f).transform;
				Transform[] parents = new Transform[4];
				for (int i = 0; i < parents.Length; i++)
				{
					parents[i] = Ui("ChestSlot" + i, slots, -390f + 260f * i, 0f, 140f, 140f).transform;
				}

				// The summary panel starts inactive. Each of its five cells carries a "New" image
				// and a name label.
				GameObject summary = Img("ChestSummary", canvas, 0f, 0f, 1000f, 800f, false).gameObject;
				Label("ChestSummaryTitle", summary.transform, "Chest opened!", 0f, 330f);
				GameObject grid = Ui("SummaryGrid", summary.transform, 0f, 0f, 1000f, 400f);
				GridLayoutGroup layout = grid.Add<GridLayoutGroup>();
				for (int i = 0; i < 5; i++)
				{
					Image cell = Img("Reward" + i, grid.transform, -400f + 200f * i, 0f, 180f, 180f);
					Img("New", cell.transform, 0f, 70f, 120f, 30f);
					Label("Name", cell.transform, "", 0f, -70f, 180f, 40f);
				}
				Set(grid.Add<ChestScreenSummary>(), "grid", layout);
				// chests.CloseSummary is bound as a method group. chests exists from
				// AddControllers.
				Btn("Close", summary.transform, 0f, -300f, "OK", 300f, 100f).On(chests.CloseSummary);

				// Seven skin sprites are taken by name, so they are the same objects as the
				// matching loader and body-part sprites.
				Sprite[] skins = { Art("Head_1"), Art("Torso_1"), Art("Hair_1"), Art("Forearm_1"), Art("Legs_1"), Art("Head_2"), Art("Torso_2") };
				Set(chests, "slotParents", parents, "chestPrefab", chest, "summaryPanel", summary, "chestSummary", grid.GetComponent<ChestScreenSummary>(), "skinSprites", skins);
			}

			// ---- Debug menu ----

			private void BuildDebugMenu()
			{
				GameObject panel = Img("DebugMenu", canvas, 0f, 0f, 1000f, 1600f, false).gameObject;
				debugMenu = panel.Add<DebugMenu>();
				Transform p = panel.transform;
				// Each handler name is both the button's name and the DebugMenu method that Call
				// looks up. Setup throws MissingMethodException at build time if no public method
				// of that name takes no arguments.
				string[] handlers = { "Give1k", "Give1m", "Give1b", "Give1t", "Give1AA", "EggTimerMinus1", "RandomChest", "ClearPlayerPrefs", "Particlestoggle", "LoadScene1", "LoadScene2", "ToggleSkinLevel", "CloseDebugMenu" };
				for (int i = 0; i < handlers.Length; i++)
				{
					// Two columns at x -250 and 250 step down 110 per pair. The thirteenth button,
					// CloseDebugMenu, lands alone on the left at y 40.
					Btn(handlers[i], p, -250f + 500f * (i % 2), 700f - 110f * (i / 2), handlers[i], 450f, 100f).Call(debugMenu, handlers[i]);
				}
				for (int i = 0; i < 10; i++)
				{
					// Each of the ten buttons passes its own index as an int. This needs a public
					// UpgradeSkinTexture that takes one argument.
					Btn("UpgradeSkinTexture" + i, p, -400f + 90f * i, -100f, i.ToString(), 80f, 80f).Call(debugMenu, "UpgradeSkinTexture", i);
				}
				// gO is the panel itself.
				Set(debugMenu, "gO", panel, "currentLevelText", Label("SkinLevelLabel", p, "Skin lvl: 0", 0f, -200f));

				// The notification plug-in's example panel.
				GameObject example = Ui("NotificationsExample", p, 0f, -500f, 900f, 300f);
				LocalNotificationsExampleUse use = example.Add<LocalNotificationsExampleUse>();
				Set(use,
					"localNotifications", new[] { new LocalNotifications.LocalNotificationFromTimespan(60, 100, "Zombies", "Example notification") },
					"initialiseUiObject", Btn("InitialiseNotifications", example.transform, -300f, 0f, "Initialise", 250f, 100f).Call(use, "InitialiseLocalNotifications").gameObject,
					"initialisingUiObject", Label("NotificationsInitialising", example.transform, "Initialising...", 0f, 100f).gameObject,
					"initialisedUiObject", Label("NotificationsInitialised", example.transform, "Initialised", 0f, 100f).gameObject);
				// The int argument 0 is stored in the PersistentCall's intArgument and passed to
				// the one-parameter handler.
				Btn("ScheduleNotification", example.transform, 0f, 0f, "Schedule", 250f, 100f).Call(use, "OnLocalNotificationButtonPressed", 0);
				Btn("CancelNotification", example.transform, 300f, 0f, "Cancel", 250f, 100f).Call(use, "OnLocalNotificationCancelButtonPressed", 0);
				Btn("CancelAllNotifications", example.transform, 0f, -110f, "Cancel all", 250f, 100f).Call(use, "OnLocalNotificationAllCancelButtonPressed");
				// The target is the LocalNotificationController on the object made by
				// KeepDontDestroyOnLoad.
				Btn("CancelAllReminders", example.transform, 300f, -110f, "Cancel reminders", 250f, 100f).Call(Object.FindObjectOfType<LocalNotificationController>(), "OnLocalNotificationAllCancelButtonPressed");
			}

			// ---- VR cursor ----

			// The cursor moves with the mouse in world units (a hundredth of a pixel); the panel is a
			// world-space button that it points at, whose pointer events show on its label.
			private void BuildVRCursor()
			{
				// The cursor is a scene root with a trigger collider. A sensitivity of 0.01 makes
				// 100 pixels of mouse travel one world unit.
				GameObject cursor = Root(new GameObject("VRCursor"));
				cursor.Add<Collider>().isTrigger = true;
				Set(cursor.Add<VRCursor>(), "xSens", 0.01f, "ySens", 0.01f);

				// VRPanel is a plain root, not under the canvas, so the button's position of (5.4,
				// 8.6) is in world units.
				GameObject panel = Root(new GameObject("VRPanel"));
				Button button = Btn("VRButton", panel.transform, 5.4f, 8.6f, null, 1f, 1f);
				button.gameObject.Add<Collider>().isTrigger = true;
				// The 1×1 box, centred on the button, reports the cursor entering within half a
				// unit each way, which is 50 pixels of mouse travel at that sensitivity.
				Set(button.gameObject.Add<TriggerArea>(), "watched", cursor, "size", new Vector2(1f, 1f));
				Text label = Label("VRLabel", button.transform, "Point here", 0f, 0f, 1f, 1f);
				EventTrigger events = button.gameObject.Add<EventTrigger>();
				// The label tracks the last pointer event. Enter sets "Pointed at" and Exit
				// restores "Point here".
				OnEvent(events, EventTriggerType.PointerEnter, () => label.text = "Pointed at");
				OnEvent(events, EventTriggerType.PointerExit, () => label.text = "Point here");
				button.On(() => label.text = "Pressed");
			}

			// ---- The pop-up screens (BasicScreenManager's prefabs) ----

			private void BuildScreenManager(Transform popups)
			{
				Transform pe = Ui("ParticleEffects", canvas, 0f, 0f, 10f, 10f).transform;
				// Arguments run left to right, so the templates are made under Prefabs in this
				// order. DailyRewardPopup is built just before EggScreen, and directly under the
				// canvas.
				Set(screens,
					"screenParent", popups,
					"brainsPE", Ui("BrainsPE", pe).Add<ParticleSystem>(),
					"skullsPE", Ui("SkullsPE", pe).Add<ParticleSystem>(),
					"achievementsScreen", AchievementsScreen(),
					"boostsScreen", BoostsScreen(),
					"creditsScreen", CreditsScreen(),
					"gpServicesPopup", GPServicesPopup(),
					"rateMePopup", RateMePopup(),
					"resetPopup", ResetPopup(),
					"mapScreen", MapScreen(),
					"notificationsPopup", NotificationsPopup(),
					"aobPopup", AOBPopup(),
					"eventScreen", EventScreen(),
					"xMasScreen", XMasScreen(),
					"eggScreen", EggScreen(DailyRewardPopup()),
					"noAdsPopup", NoticePopup("NoAdsPopup", false),
					"noInternetPopup", NoticePopup("NoInternetPopup", true),
					"partyTimePopup", PartyTimePopup(),
					"timeSinceAwayPopup", TimeSinceAwayPopup(),
					"rebuildPodPopup", RebuildPodPopup());
			}

			/// <summary>
			/// A pop-up template: a full-screen panel under Prefabs with its GUIAnim; a UIScreen
			/// gets it as its animator and a "Close" button that dismisses it.
			/// </summary>
			private T Popup<T>(string name, bool closeButton = true) where T : MonoBehaviour
			{
				// Each template is a 1000×1500 image under the inactive Prefabs root.
				GameObject go = Img(name, prefabs.transform, 0f, 0f, 1000f, 1500f).gameObject;
				GUIAnimFREE anim = go.Add<GUIAnimFREE>();
				anim.m_ScaleOriginal = Vector3.one;
				T screen = go.Add<T>();
				// A component that isn't a UIScreen gets neither the animator nor a Close button.
				UIScreen ui = screen as UIScreen;
				if (ui != null)
				{
					ui.animator = anim;
					if (closeButton)
					{
						// The default Close sits at the top-right corner and calls
						// DismissScreen(false) through a PersistentCall, so copies dismiss
						// themselves.
						Btn("Close", go.transform, 440f, 690f, "X", 100f, 100f).Call(ui, "DismissScreen", false);
					}
				}
				return screen;
			}

			private GameObject ResetPopup()
			{
				// ResetPopup skips the default Close and adds its own.
				ResetPopup s = Popup<ResetPopup>("ResetPopup", false);
				Transform t = s.transform;
				GameObject mainPopup = Ui("MainPopup", t, 0f, 0f, 1000f, 1500f);
				Transform m = mainPopup.transform;
				Button accept = Btn("Accept", m, 0f, -500f, "Reset", 300f, 100f);
				accept.Call(s, "AcceptButton");
				// The Close button carries two PersistentCalls. BackedOut is added before
				// DismissScreen.
				Button close = Btn("Close", t, 440f, 690f, "X", 100f, 100f);
				close.Call(s, "BackedOut");
				close.Call(s, "DismissScreen", false);
				// The darkened overlay starts inactive.
				GameObject dark = Ui("BlackTextPopup", t, 0f, 0f, 1000f, 1500f, false);
				Image darken = Img("Darken", dark.transform, 0f, 0f, 1000f, 1500f);
				darken.raycastTarget = false;
				darken.gameObject.Add<Button>().Call(s, "ClickDarkeningScreen");
				Set(s,
					"amountToRecieve", Label("AmountLabel", m, "", 0f, 300f),
					"speechBubbleText", Label("SpeechBubble", m, "", 0f, 500f, 800f, 120f),
					"currentBonus", Label("CurrentBonusLabel", m, "", 0f, 150f),
					"screenDarkenThing", darken,
					"textOnDarkScreen", Label("DarkText", dark.transform, "Sacrificing...", 0f, 200f),
					"mainBodyText", Label("MainBody", m, "", 0f, 0f, 800f, 200f),
					"mainPopup", mainPopup,
					"blackTextPopup", dark,
					"resetButton", accept,
					"zombieStrengthDisplay", Label("StrengthLabel", dark.transform, "", 0f, 0f));
				return s.gameObject;
			}

			private GameObject MapScreen()
			{
				MapScreen s = Popup<MapScreen>("MapScreen");
				Transform t = s.transform;
				Button action = Btn("Action", t, 0f, -600f, null, 400f, 100f);
				action.Call(s, "PressActionButton");
				Button left = Btn("Left", t, -420f, 0f, "<", 100f, 100f);
				// Left passes true and Right passes false to the same SetRegion.
				left.Call(s, "SetRegion", true);
				Button right = Btn("Right", t, 420f, 0f, ">", 100f, 100f);
				right.Call(s, "SetRegion", false);
				GameObject earth = Ui("Earth", t, 0f, 0f, 800f, 1100f);
				GameObject space = Ui("Space", t, 0f, 0f, 800f, 1100f, false);
				MapScreenItem[] items = new MapScreenItem[Sites.Length];
				for (int i = 0; i < items.Length; i++)
				{
					string id = "MapTier" + (i + 1);
					// Tiers 1 to 4 go on Earth at y -400, -150, 100 and 350. Tier 5 goes in the
					// inactive Space region at y -400.
					Button b = Btn(id, i < 4 ? earth.transform : space.transform, 0f, -400f + 250f * (i % 4), null, 200f, 200f);
					MapScreenItem item = b.gameObject.Add<MapScreenItem>();
					// The item, a Unity object, is kept as the PersistentCall's objectArgument.
					b.Call(s, "PressMapItem", item);
					Image fill = Img("LineFill", b.transform, 0f, -120f, 200f, 20f);
					fill.type = Image.Type.Filled;
					fill.fillAmount = 0f;
					// The line fill starts inactive and empty.
					fill.gameObject.SetActive(false);
					Set(fill.gameObject.Add<MapScreenLineFillBar>(), "fillbar", fill, "speed", 0.05f);
					// mapID "MapTier" + (i+1) pairs with Sites[i]. For example, MapTier3 loads
					// "ZombiesIcePeaks".
					Set(item,
						"lineItem", Img("Line", b.transform, 0f, -100f, 200f, 10f),
						"mapIcon", Img("Icon", b.transform, 0f, 0f, 150f, 150f),
						"buttonIcon", b.image,
						"priceText", Label("Price", b.transform, "", 0f, -60f, 200f, 40f),
						"highlightObject", Img("Highlight", b.transform, 0f, 0f, 220f, 220f, false).gameObject,
						"lineFillBar", fill.gameObject,
						"mapID", id,
						"sceneID", Sites[i]);
					items[i] = item;
				}
				Set(s,
					"buttonText", Label("ActionLabel", action.transform, ""),
					"allMapScreenItems", items,
					"leftButton", left,
					"rightButton", right,
					"areaNameText", Label("AreaName", t, "", 0f, 650f),
					"spaceRegion", space,
					"earthRegion", earth);
				return s.gameObject;
			}

			private GameObject NotificationsPopup()
			{
				// With no default Close, Decline both records the refusal and dismisses, in that
				// order.
				NotificationsPopup s = Popup<NotificationsPopup>("NotificationsPopup", false);
				Label("Body", s.transform, "Can we remind you when your zombies need you?", 0f, 200f, 800f, 200f);
				Btn("Accept", s.transform, -200f, -300f, "Yes", 300f, 100f).Call(s, "AcceptButton");
				Button decline = Btn("Decline", s.transform, 200f, -300f, "No", 300f, 100f);
				decline.Call(s, "DeclineNotifications");
				decline.Call(s, "DismissScreen", false);
				return s.gameObject;
			}

			private GameObject AOBPopup()
			{
				AOBPopupScreen s = Popup<AOBPopupScreen>("AOBPopup");
				Label("Body", s.transform, "Watch a presentation for a free gift!", 0f, 200f, 800f, 200f);
				Btn("Accept", s.transform, 0f, -300f, "Watch", 300f, 100f).Call(s, "AcceptButton");
				return s.gameObject;
			}

			private GameObject EventScreen()
			{
				EventScreenPopup s = Popup<EventScreenPopup>("EventScreen");
				Transform t = s.transform;
				Button hc = Btn("BuySkulls", t, -200f, -400f, null, 300f, 100f);
				hc.Call(s, "PressHCButton");
				Button candy = Btn("BuyCandy", t, 200f, -400f, null, 300f, 100f);
				candy.Call(s, "PressCandyButton");
				// s.animator was set by Popup, and it is read here after Popup has returned.
				Set(s,
					"animationThing", s.animator,
					"hcCostText", Label("SkullCost", hc.transform, ""),
					"candyCostText", Label("CandyCost", candy.transform, ""),
					"hcBuyButton", hc,
					"candyBuyButton", candy,
					"currentCandyText", Label("CurrentCandy", t, "", 0f, 400f),
					"timeLeftForEventText", Label("TimeLeft", t, "", 0f, 550f),
					"mainDescriptionText", Label("Description", t, "Buy the event chest!", 0f, 100f, 800f, 200f));
				return s.gameObject;
			}

			private GameObject XMasScreen()
			{
				XMasPopupController s = Popup<XMasPopupController>("XMasPopup");
				Transform t = s.transform;
				// The 24 doors form 6 columns by 4 rows. The x values run from -375 to 375 in
				// steps of 150, and the rows sit at y 450, 230, 10 and -210.
				GameObject[] doors = new GameObject[24];
				for (int i = 0; i < doors.Length; i++)
				{
					Button door = Btn("Door" + (i + 1), t, -375f + 150f * (i % 6), 450f - 220f * (i / 6), (i + 1).ToString(), 140f, 200f);
					// Locked in the scene; the calendar opens the doors of December's days itself.
					door.interactable = false;
					SingleAdventWindowController window = door.gameObject.Add<SingleAdventWindowController>();
					// The door's type cycles through the enum's first three values as i mod 3.
					window.myTypeOfWindow = (SingleAdventWindowController.TypeOfAdventWindow)(i % 3);
					// A Skulls door gets 5 × (i/3 + 1), so door index 23 would give 40. Other
					// doors get (i/3) mod 10, so index 22 gives 7.
					window.number = window.myTypeOfWindow == SingleAdventWindowController.TypeOfAdventWindow.Skulls ? 5 * (i / 3 + 1) : (i / 3) % 10;
					window.windowToOpen = Img("Window", door.transform, 0f, 0f, 140f, 200f).gameObject;
					// Each door passes its own object to PressButton.
					door.Call(s, "PressButton", door.gameObject);
					doors[i] = door.gameObject;
				}
				GameObject reward = Img("RewardPopup", t, 0f, 0f, 800f, 600f).gameObject;
				Btn("CloseReward", reward.transform, 0f, -220f, "OK", 300f, 100f).Call(s, "CloseRewardWindow");
				Set(s,
					"allXmasButtons", doors,
					"rewardPopup", reward,
					"rewardPopupTextSkulls", Label("SkullsText", reward.transform, "", 0f, 150f),
					"rewardPopupTextZombieName", Label("ZombieName", reward.transform, "", 0f, 150f),
					"rewardPopupTextItemDescription", Label("ItemDescription", reward.transform, "", 0f, 50f),
					"rewardPopupx2Text", Label("Times2", reward.transform, "x2", 0f, -50f).gameObject,
					"iconForHat", Img("HatIcon", reward.transform, 0f, 250f, 100f, 100f).gameObject,
					"iconForBeard", Img("BeardIcon", reward.transform, 0f, 250f, 100f, 100f).gameObject,
					"iconForSkulls", Img("SkullsIcon", reward.transform, 0f, 250f, 100f, 100f).gameObject);
				return s.gameObject;
			}

			private GameObject EggScreen(DailyRewardPopupVisual dailyReward)
			{
				EggScreen s = Popup<EggScreen>("EggScreen");
				Transform t = s.transform;
				// The seven day tiles are 140 apart, from x -420 to 420.
				SingleVisualDailyReward[] tiles = new SingleVisualDailyReward[7];
				for (int i = 0; i < tiles.Length; i++)
				{
					GameObject tile = Img("Day" + (i + 1), t, -420f + 140f * i, 450f, 130f, 200f).gameObject;
					tiles[i] = tile.Add<SingleVisualDailyReward>();
					Transform d = tile.transform;
					Set(tiles[i],
						"titleLabel", Label("Title", d, "", 0f, 70f, 130f, 40f),
						"hoursLabel", Label("Hours", d, "", 0f, -70f, 130f, 40f),
						"currentDayLabel", Label("DayLabel", d, "", 0f, 100f, 130f, 30f),
						"brainsIcon", Img("BrainsIcon", d, 0f, 0f, 80f, 80f).gameObject,
						"skullsIcon", Img("SkullsIcon", d, 0f, 0f, 80f, 80f).gameObject,
						"partyIcon", Img("PartyIcon", d, 0f, 0f, 80f, 80f).gameObject,
						"wolvesIcon", Img("WolvesIcon", d, 0f, 0f, 80f, 80f).gameObject,
						"commonChestIcon", Img("CommonChestIcon", d, 0f, 0f, 80f, 80f).gameObject,
						"epicChestIcon", Img("EpicChestIcon", d, 0f, 0f, 80f, 80f).gameObject,
						"rareChestIcon", Img("RareChestIcon", d, 0f, 0f, 80f, 80f).gameObject,
						"legChestIcon", Img("LegChestIcon", d, 0f, 0f, 80f, 80f).gameObject,
						"hulkIcon", Img("HulkIcon", d, 0f, 0f, 80f, 80f).gameObject);
				}
				Button claim = Btn("Claim", t, 0f, 250f, "Claim", 300f, 100f);
				claim.Call(s, "ClaimDailyReward");

				GameObject egg = Ui("Egg", t, 0f, -100f, 300f, 400f);
				Text timer = Label("EggTimerLabel", t, "", 0f, -350f);
				Button hatch = Btn("Hatch", t, -200f, -500f, "Hatch", 300f, 100f);
				hatch.Call(s, "HatchEgg");
				Btn("GoldenEgg", t, 200f, -500f, "Golden egg", 300f, 100f).Call(s, "BuyGoldenEgg");
				// The egg's Animator is added inline, while the Set call is being built.
				Set(egg.Add<SimpleEggController>(),
					"eggAnimator", egg.Add<Animator>(),
					"eggLayer1", Img("EggLayer1", egg.transform, 0f, 0f, 250f, 350f),
					"eggLayer2", Img("EggLayer2", egg.transform, 0f, 0f, 300f, 400f),
					"eggTimerText", timer,
					"eggTimerTitle", Label("EggTimerTitle", t, "Egg hatches in", 0f, -300f),
					"unleashButton", hatch);

				Set(s, "tiles", tiles, "dailyRewardPopup", dailyReward, "claimButton", claim, "eggTimerText", timer, "hatchButton", hatch);
				return s.gameObject;
			}

			/// <summary>
			/// The daily reward pop-up, over the egg screen. It is a scene object that the egg screen
			/// template points at, so that the screen's own GUIAnim (which moves its children's in
			/// and out too) leaves it alone; its GUIAnim shows and hides it (scaled in and out).
			/// </summary>
			private DailyRewardPopupVisual DailyRewardPopup()
			{
				// This popup is a scene object under the canvas, not a template, and it starts at
				// zero scale.
				GameObject popup = Img("DailyRewardPopup", canvas, 0f, 0f, 800f, 700f).gameObject;
				popup.transform.localScale = Vector3.zero;
				GUIAnimFREE popupAnim = popup.Add<GUIAnimFREE>();
				popupAnim.m_ScaleOriginal = Vector3.one;
				DailyRewardPopupVisual visual = popup.Add<DailyRewardPopupVisual>();
				Transform p = popup.transform;
				// All four holders share the same spot.
				GameObject brains = Ui("BrainHolder", p, 0f, 100f, 600f, 300f);
				GameObject skulls = Ui("SkullHolder", p, 0f, 100f, 600f, 300f);
				GameObject wolves = Ui("WolvesHolder", p, 0f, 100f, 600f, 300f);
				GameObject bloaty = Ui("HulkHolder", p, 0f, 100f, 600f, 300f);
				Btn("Dismiss", p, 0f, -250f, "Collect", 300f, 100f).Call(visual, "Dismiss");
				Set(visual,
					"brainHolder", brains,
					"brainText", Label("BrainText", brains.transform, "", 0f, 60f),
					"brainText2", Label("BrainAmount", brains.transform, "", 0f, -60f),
					"skullHolder", skulls,
					"skullsText", Label("SkullsAmount", skulls.transform, ""),
					"wolvesHolder", wolves,
					"wolvesText", Label("WolvesText", wolves.transform, "Wolves join the hunt!"),
					"bloatyHolder", bloaty,
					"bloatyText", Label("HulkText", bloaty.transform, "The hulk is coming!"),
					"animatorBro", popupAnim);

				return visual;
			}

			private GameObject BoostsScreen()
			{
				BoostsScreen s = Popup<BoostsScreen>("BoostsScreen");
				Transform t = s.transform;
				// The first two ids are in-game boosts. The rest are store ids registered in
				// RegisterStoreAndServices.
				string[] ids = { "x2", "x3", "skullpack1", "skullpack2", "skullpack3", "skullpack4", "skullpack5", "superstarterpack", "supermegapack" };
				for (int i = 0; i < ids.Length; i++)
				{
					bool iap = i >= 2;
					// The grid has two columns at x -250 and 250, with rows at y 500, 300, 100,
					// -100 and -300. The ninth item sits alone on the left.
					Button b = Btn("Boost_" + ids[i], t, -250f + 500f * (i % 2), 500f - 200f * (i / 2), null, 450f, 180f);
					SingleBoostItem item = b.gameObject.Add<SingleBoostItem>();
					b.Call(s, "SelectBoost", item);
					Transform d = b.transform;
					// Non-store boosts show a fixed price, 100 for x2 and 250 for x3. Store items
					// leave the price empty.
					Set(item,
						"titleText", Label("Title", d, ids[i], 0f, 60f, 400f, 40f),
						"icon", Img("Icon", d, -170f, 0f, 80f, 80f),
						"shortDesc", Label("ShortDesc", d, iap ? "Skulls and boosts" : "Multiplies all brains", 0f, 10f, 400f, 40f),
						"price", Label("Price", d, iap ? "" : CurrencyController.CurrencyToString(ids[i] == "x2" ? 100 : 250), 0f, -40f, 400f, 40f),
						"xMultiplier", Label("Multiplier", d, ids[i].StartsWith("x") ? ids[i] : "", 170f, 0f, 80f, 40f),
						"betterDesc", iap ? ids[i] : "Multiplies all brains " + ids[i] + " for good",
						"boostID", ids[i],
						"isIAP", iap);
				}

				GameObject confirm = Img("ConfirmPopup", t, 0f, 0f, 800f, 500f, false).gameObject;
				BoostsConfirmPopup popup = confirm.Add<BoostsConfirmPopup>();
				Button yes = Btn("Yes", confirm.transform, -180f, -150f, "Buy", 300f, 100f);
				yes.Call(s, "ConfirmBoost");
				Btn("No", confirm.transform, 180f, -150f, "Cancel", 300f, 100f).Call(s, "CancelBoost");
				Set(popup,
					"descriptiveText", Label("Description", confirm.transform, "", 0f, 120f, 700f, 100f),
					"priceText", Label("Price", confirm.transform, "", 0f, 0f),
					"red", red,
					"white", white,
					"theActualButton", yes);

				GameObject loading = Img("LoadingScreenBlack", t, 0f, 0f, 1000f, 1500f, false).gameObject;
				GameObject spinner = Img("LoadingSpinner", loading.transform, 0f, 0f, 100f, 100f).gameObject;
				Set(spinner.Add<LoadingAnimation>(), "objectToAnimate", spinner, "whereTo", new Vector3(0f, 20f, 0f), "time", 1f);
				// loadingScreenBlack is a public field, set directly.
				s.loadingScreenBlack = loading;
				Set(s, "confirmPopup", popup, "purchaseParticles", Ui("PurchaseParticles", t).Add<ParticleSystem>());
				return s.gameObject;
			}

			private GameObject AchievementsScreen()
			{
				AchievementsScreen s = Popup<AchievementsScreen>("AchievementsScreen");
				string[] ids = { "HarvestBrains", "TapTapper", "UnlockTech", "ExtractGoop" };
				SingleUIAchievement[] rows = new SingleUIAchievement[ids.Length];
				for (int i = 0; i < rows.Length; i++)
				{
					// The rows sit at y 450, 200, -50 and -300.
					GameObject row = Img(ids[i], s.transform, 0f, 450f - 250f * i, 900f, 220f).gameObject;
					rows[i] = row.Add<SingleUIAchievement>();
					Transform r = row.transform;
					Button collect = Btn("Collect", r, 330f, 0f, null, 200f, 100f);
					// Each Collect button calls its own row's component.
					collect.Call(rows[i], "CollectReward");
					GameObject[] stars = new GameObject[3];
					for (int k = 0; k < stars.Length; k++)
					{
						stars[k] = Img("Star" + (k + 1), r, -400f + 50f * k, 70f, 40f, 40f).gameObject;
					}
					Set(rows[i],
						"descriptionText", Label("Description", r, "", -80f, 50f, 500f, 50f),
						"rewardAmount", Label("Reward", collect.transform, ""),
						"currentProgress", Label("Progress", r, "", -80f, -40f, 500f, 50f),
						"stars", stars,
						"acceptButton", collect.gameObject,
						"skullImage", Img("Skull", collect.transform, -70f, 0f, 40f, 40f));
				}
				Set(s, "rows", rows);
				return s.gameObject;
			}

			private GameObject CreditsScreen()
			{
				CreditsScreen s = Popup<CreditsScreen>("CreditsScreen");
				Transform t = s.transform;
				GameObject scroll = Ui("CreditsScroll", t, 0f, 100f, 900f, 1000f);
				ScrollRect scroller = scroll.Add<ScrollRect>();
				Button gp = Btn("GPServicesButton", t, -200f, -600f, "Google Play", 300f, 100f);
				gp.Call(s, "OpenGPServicesMenu");
				Btn("CheatsButton", t, 200f, -600f, "Cheats", 300f, 100f).Call(s, "OpenCheatsMenu");
				Set(s,
					"animationThing", s.animator,
					"scroller", scroller,
					"mainBody", Label("CreditsBody", scroll.transform, "A zombie idle game.\n<color=#E7D922FF>iOS Users:</color> Sign in to iCloud to store your progress on multiple iOS devices.", 0f, 0f, 900f, 1000f),
					"dataVersion", Label("DataVersion", t, "", 0f, -450f),
					"GPCloudSaveButton", gp.gameObject);
				return s.gameObject;
			}

			private GameObject GPServicesPopup()
			{
				GPServicesPopup s = Popup<GPServicesPopup>("GPServicesPopup");
				Button sign = Btn("SignInButton", s.transform, 0f, 0f, null, 400f, 120f);
				sign.Call(s, "PressButton");
				Set(s, "signInOrOutGPText", Label("SignInLabel", sign.transform, ""), "animationThing", s.animator);
				return s.gameObject;
			}

			private GameObject RateMePopup()
			{
				RateMePopup s = Popup<RateMePopup>("RateMePopup");
				Transform t = s.transform;
				// Btn gets null text here, so the labels below are added under the buttons found
				// by name.
				Btn("Yes", t, -200f, -300f, null, 300f, 100f).Call(s, "ClickedYes");
				Btn("No", t, 200f, -300f, null, 300f, 100f).Call(s, "ClickedNo");
				Set(s,
					"mainBodyText", Label("Body", t, "Are you enjoying the game?", 0f, 200f, 800f, 200f),
					"happyFace", Img("HappyFace", t, -200f, -150f, 100f, 100f).gameObject,
					"sadFace", Img("SadFace", t, 200f, -150f, 100f, 100f).gameObject,
					"yesText", Label("YesText", t.Find("Yes"), "Sure!").gameObject,
					"noText", Label("NoText", t.Find("No"), "No thanks").gameObject);
				return s.gameObject;
			}

			private GameObject NoticePopup(string name, bool fromStore)
			{
				WatchAdNoInternet s = Popup<WatchAdNoInternet>(name, false);
				Btn("Accept", s.transform, 0f, -300f, "OK", 300f, 100f).Call(s, "AcceptButton");
				// The same layout serves both notices. Only isFromIAP differs: false for NoAds and
				// true for NoInternet.
				Set(s, "bodyText", Label("Body", s.transform, "", 0f, 200f, 800f, 200f), "isFromIAP", fromStore);
				return s.gameObject;
			}

			private GameObject PartyTimePopup()
			{
				AcceptPartyTimePopup s = Popup<AcceptPartyTimePopup>("PartyTimePopup");
				Label("Body", s.transform, "Party time! Every zombie comes back super.", 0f, 200f, 800f, 200f);
				Btn("Accept", s.transform, 0f, -300f, "Party!", 300f, 100f).Call(s, "Accept");
				return s.gameObject;
			}

			private GameObject TimeSinceAwayPopup()
			{
				TimeSinceAwayPopup s = Popup<TimeSinceAwayPopup>("TimeSinceAwayPopup", false);
				Transform t = s.transform;
				// Yes and Collect sit at the same spot and both call ClickYes. The popup gets them
				// as acceptButton and otherButton.
				Button yes = Btn("Yes", t, -200f, -300f, "Watch ad x2", 300f, 100f);
				yes.Call(s, "ClickYes");
				Button collect = Btn("Collect", t, -200f, -300f, "Collect", 300f, 100f);
				collect.Call(s, "ClickYes");
				Btn("No", t, 200f, -300f, "No thanks", 300f, 100f).Call(s, "ClickNo");
				Set(s,
					"brainsEarned", Label("BrainsEarned", t, "", 0f, 100f),
					"mainBody", Label("Body", t, "While you were away your zombies dug up", 0f, 300f, 800f, 150f),
					"tweenScale", s.gameObject.Add<UI_TweenScale>(),
					"acceptButton", yes,
					"otherButton", collect,
					"viewAdToDoubleText", Label("ViewAdToDouble", t, "Watch an ad to double it!", 0f, -150f).gameObject);
				return s.gameObject;
			}

			private GameObject RebuildPodPopup()
			{
				RebuildPodPopup s = Popup<RebuildPodPopup>("RebuildPodPopup", false);
				Transform t = s.transform;
				Label("Body", t, "Build this pod?", 0f, 300f, 800f, 150f);
				Button yes = Btn("Yes", t, -200f, -300f, "Build", 300f, 100f);
				yes.Call(s, "ClickYes");
				Btn("No", t, 200f, -300f, "Cancel", 300f, 100f).Call(s, "ClickNo");
				// The pod cost label is paired with the same red and white colours as elsewhere.
				Set(s,
					"podCost", Label("PodCost", t, "", 0f, 100f),
					"tweenScale", s.gameObject.Add<UI_TweenScale>(),
					"acceptButton", yes,
					"red", red,
					"white", white);
				return s.gameObject;
			}
		}
	}
}
