/*
 * Builds each scene's objects in code and wires the references its components expect, registering
 * one builder per Navigation.LEVEL with the engine. Every builder starts with Common, which
 * creates the camera, Navigation, the pop-up Notification and a ButtonManager. The pop-up is kept
 * in a static field so GamePlay can hang its Ad button under the revival image. Buttons turns
 * method names into click handlers on that ButtonManager and adds a click sound. Repeated objects
 * such as characters, balls and game cells go through Engine.Prefab.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and wires their fields as the engine's scene files would; art is a
/// named placeholder.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Builders are indexed by each level's numeric value, so this array must follow the enum's
	/// order. A level whose value is 7 or more would index past the array. The seventh entry reuses
	/// GamePlay, so that level builds the same scene as GamePlay.
	/// </summary>
	public static void Register ()
	{
		System.Action[] builders = { MainMenu, GamePlay, Purchase, Stats, Language, MoreGamesScene, GamePlay };
		foreach (Navigation.LEVEL level in Enum.GetValues (typeof (Navigation.LEVEL)))
			Engine.Register (level.ToString (), builders [(int)level]);
	}

	/// <summary>
	/// Parenting happens before the active flag is set. A null parent leaves the object at the
	/// scene root.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Each component gets a new object of its own, named as given.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component => Obj (name, parent, active).AddComponent<T> ();

	/// <summary>
	/// Labels passes each key as the object's name with localized set, so those objects also carry
	/// a UILocalization.
	/// </summary>
	static Text Label (string name, GameObject parent = null, bool localized = false)
	{
		Text text = Add<Text> (name, parent);
		if (localized)
			text.gameObject.AddComponent<UILocalization> ();
		return text;
	}

	/// <summary>
	/// The click action is added as the first listener, and Buttons appends the sound listener
	/// after it.
	/// </summary>
	static GameObject Button (string name, System.Action click, GameObject parent = null, bool active = true)
	{
		GameObject g = Obj (name, parent, active);
		g.AddComponent<Button> ().onClick.AddListener (click);
		return g;
	}

	/// <summary>
	/// Buttons with these names get PlaySound; all other names except Music get PlaySoundNormal.
	/// </summary>
	static readonly string[] loadsScene = { "Play", "Purchase", "Stats", "Language", "MoreGames", "Tutorial", "Back" };
	/// <summary>
	/// Holds the Notification built by the most recent Common call. GamePlay reads it right after
	/// its own Common call.
	/// </summary>
	static Notification popUp;

	static void Buttons (ButtonManager manager, params string[] names) => Buttons (manager, null, names);

	/// <summary>
	/// Each name must be a void, parameterless instance method of ButtonManager, or CreateDelegate
	/// throws. For example, "Back" binds manager.Back. Names listed in loadsScene, such as "Stats",
	/// get PlaySound, while a name such as "Rate" gets PlaySoundNormal.
	/// </summary>
	static void Buttons (ButtonManager manager, GameObject parent, params string[] names)
	{
		foreach (string name in names) {
			Button button = Button (name, (System.Action)Delegate.CreateDelegate (typeof (System.Action), manager, name), parent).GetComponent<Button> ();
			// Music is the only name that gets no click sound.
			if (name != "Music")
				button.onClick.AddListener (loadsScene.Contains (name) ? manager.PlaySound : manager.PlaySoundNormal);
		}
	}

	static void Labels (params string[] keys)
	{
		foreach (string key in keys)
			Label (key, null, true);
	}

	static Sprite Art (string name) => new Sprite { name = name };

	/// <summary>
	/// Called first by every builder, and it reassigns popUp as a side effect. The pop-up canvas
	/// starts inactive. Inside it, only the title, description and buttons start active; the rate,
	/// revival, success, error, pause, Facebook images and the progress bar start hidden.
	/// </summary>
	static ButtonManager Common ()
	{
		Add<Camera> ("Main Camera");
		Navigation navigation = Add<Navigation> ("Navigation");
		navigation.loadingPanel = Add<Image> ("LoadingPanel", navigation.gameObject);

		Notification n = popUp = Add<Notification> ("Notification");
		n.canvas = Obj ("PopUpCanvas", n.gameObject, false);
		n.NotificationPanel = Add<Image> ("PopUpPanel", n.canvas);
		n.UIParentPopUp = Obj ("PopUp", n.canvas);
		n.UIPopUpTitle = Label ("PopUpTitle", n.UIParentPopUp);
		n.UIPopUpDescription = Label ("PopUpDescription", n.UIParentPopUp);
		n.UIRateImage = Obj ("RateImage", n.UIParentPopUp, false);
		n.UIRevivalImage = Obj ("RevivalImage", n.UIParentPopUp, false);
		// The revival image carries a Revival script whose full image is the timer.
		n.UIRevivalImage.AddComponent<Revival> ().full = Add<Image> ("RevivalTimer", n.UIRevivalImage);
		n.UISuccessImage = Obj ("SuccessImage", n.UIParentPopUp, false);
		n.UIErrorImage = Obj ("ErrorImage", n.UIParentPopUp, false);
		n.UIPAUSEImage = Obj ("PauseImage", n.UIParentPopUp, false);
		n.UIFacebook = Obj ("FacebookImage", n.UIParentPopUp, false);
		// Submit calls Notification.Submit, while No and Ok both only close the pop-up.
		// buttonTexts keeps this same order, with one Text child per button.
		n.buttons = new[] { Button ("Submit", n.Submit, n.UIParentPopUp), Button ("No", () => n.ClosePopUp (), n.UIParentPopUp), Button ("Ok", () => n.ClosePopUp (), n.UIParentPopUp) };
		n.buttonTexts = n.buttons.Select (b => Label (b.name + "Text", b)).ToArray ();
		n.UIParentProgressBar = Obj ("ProgressBar", n.canvas, false);
		n.UIProgressBarLoading = Obj ("Spinner", n.UIParentProgressBar);
		n.UIProgressBarLoading.AddComponent<Loading> ();
		n.UIProgressBarLoadingText = Label ("LoadingText", n.UIParentProgressBar);
		n.UIProgressBarPanel = Add<Image> ("ProgressBarPanel", n.UIParentProgressBar);

		return Add<ButtonManager> ("ButtonManager");
	}

	/// <summary>
	/// Builds 21 character prefabs with ids 1 to 21, named char1 to char21 like the goods in
	/// IStoreCredits. Clicking one calls its Select. MainMenu and Purchase each call this and each
	/// get a fresh set.
	/// </summary>
	static GameObject[] Characters () => Enumerable.Range (1, 21).Select (i => {
		PlayerInfo p = Add<PlayerInfo> ("char" + i);
		p.id = i;
		p.selectedSprite = Art ("Selected");
		p.deslectedSprite = Art ("Deselected");
		p.bg = Add<Image> ("BG", p.gameObject);
		p.itemImage = Add<Image> ("ItemImage", p.gameObject).gameObject;
		p.itemImage.GetComponent<Image> ().sprite = Art ("char" + i);
		p.price = Obj ("Price", p.gameObject);
		p.lockedItemImage = Obj ("Locked", p.gameObject);
		p.gameObject.AddComponent<Button> ().onClick.AddListener (p.Select);
		return Engine.Prefab (p.gameObject);
	}).ToArray ();

	static void MainMenu ()
	{
		ButtonManager buttons = Common ();

		// Only this builder creates Managers, the object that gathers the service components
		// together with DontDestroy.
		GameObject managers = Obj ("Managers");
		managers.AddComponent<Localize> ();
		managers.AddComponent<DontDestroy> ();
		AudioManager audio = managers.AddComponent<AudioManager> ();
		audio.source = managers.AddComponent<AudioSource> ();
		// Creates one clip per AudioType name in declaration order, so clips[(int)type] finds the
		// clip named after that type.
		audio.clips = Enum.GetNames (typeof (AudioType)).Select (name => new AudioClip { name = name }).ToArray ();
		managers.AddComponent<StatsManager> ();
		managers.AddComponent<JSONService> ();
		managers.AddComponent<GoogleAnalyticsV3> ().bundleIdentifier = IStoreIDS.BUILD_ID;
		managers.AddComponent<AdService> ();
		managers.AddComponent<AdScheme> ();
		managers.AddComponent<SocialService> ();
		managers.AddComponent<IStoreEvents> ();

		// The bonus buttons start inactive and call a second ButtonManager on the BonusCurrency
		// object, not the one Common made.
		BonusCurrency bonus = Add<BonusCurrency> ("BonusCurrency");
		GameObject b = bonus.gameObject;
		ButtonManager bonusButtons = b.AddComponent<ButtonManager> ();
		bonus.likeButton = Button ("LikeOnFB", bonusButtons.LikeOnFB, b, false);
		bonus.shareButton = Button ("ShareOnFB", bonusButtons.ShareOnFB, b, false);
		bonus.inviteButton = Button ("InviteOnFB", bonusButtons.InviteOnFB, b, false);
		foreach (GameObject facebook in new[] { bonus.likeButton, bonus.shareButton, bonus.inviteButton })
			Add<Image> ("Image", facebook);
		bonus.freeButton = Button ("FreeOffer", bonusButtons.FreeOffer, b, false);
		bonus.watchAdButton = Button ("WatchAd", bonusButtons.WatchAd, b, false);
		bonus.successButton = Button ("Bonus", bonusButtons.Bonus, b, false);
		// Bonus80 uses the same Bonus handler as Bonus.
		bonus.successButton80 = Button ("Bonus80", bonusButtons.Bonus, b, false);
		bonus.unlockCharacterButton = Button ("UnlockRandomCharacter", bonusButtons.UnlockRandomCharacter, b, false);
		bonus.characterUnlockSuccess = Obj ("CharacterUnlocked", b, false);
		bonus.characterImage = Add<Image> ("CharacterImage", bonus.characterUnlockSuccess);
		Button ("PlayWithUnlockedCharecter", bonusButtons.PlayWithUnlockedCharecter, bonus.characterUnlockSuccess);
		bonus.successParticle = Add<ParticleSystem> ("SuccessParticle", b);
		bonus.successParticle80 = Add<ParticleSystem> ("SuccessParticle80", b);
		bonus.characterUnclockSuccesParticle = Add<ParticleSystem> ("UnlockParticle", b);

		Add<Manage> ("Manage");
		Add<PlayerPurchaseManager> ("PlayerPurchaseManager").purchasableItems = Characters ();
		ScoreShowerMainMenu scores = Add<ScoreShowerMainMenu> ("ScoreShower");
		scores.UIGameOverScore = Label ("LastScore", scores.gameObject);
		scores.UIGameOverBestScore = Label ("BestScore", scores.gameObject);
		scores.celebrator = Obj ("NewBestScore", scores.gameObject, false);
		scores.badge = Obj ("Badge", scores.gameObject, false);
		Add<ContextMenu> ("ContextMenu").UISound = Add<Image> ("SoundIcon");

		Labels ("tutorial", "stats", "language", "more_games", "rate", "settings");
		Buttons (buttons, "Play", "Purchase", "Stats", "Language", "MoreGames", "Tutorial", "Leaderboard", "Achievements", "Share", "Rate", "Music", "Facebook");
	}

	/// <summary>
	/// Builds a pooled prototype on the given layer and position with a 10 by 10 box collider. The
	/// script callback adds the behaviour before Engine.Prefab receives the object.
	/// </summary>
	static GameObject Ball (string name, int layer, Vector3 position, Action<GameObject> script)
	{
		GameObject g = Obj (name);
		g.layer = layer;
		g.transform.position = position;
		g.AddComponent<SpriteRenderer> ();
		g.AddComponent<TrailRenderer> ();
		g.AddComponent<BoxCollider2D> ().size = new Vector2 (10, 10);
		script (g);
		return Engine.Prefab (g);
	}

	static void GamePlay ()
	{
		ButtonManager buttons = Common ();
		Camera.main.gameObject.AddComponent<GameOverManager> ();

		BlastManager blast = Add<BlastManager> ("BlastManager");
		blast.blast = Add<SpriteRenderer> ("Blast", blast.gameObject).gameObject;
		ParticleSystemManager particles = Add<ParticleSystemManager> ("ParticleSystemManager");
		particles.ps = Add<ParticleSystem> ("BlastParticle", particles.gameObject);
		particles.psUnderLeft = Add<ParticleSystem> ("BorderParticleLeft", particles.gameObject);
		particles.psUnderRight = Add<ParticleSystem> ("BorderParticleRight", particles.gameObject);
		particles.psStar = Add<ParticleSystem> ("StarParticle", particles.gameObject);

		ThemeManager theme = Add<ThemeManager> ("ThemeManager");
		// All four wave sprites get identical motion settings.
		SpriteRenderer[] waves = new[] { "MainWave", "MainWaveOffset", "SmallWaveLeft", "SmallWaveRight" }.Select (name => Add<SpriteRenderer> (name, theme.gameObject)).ToArray ();
		foreach (SpriteRenderer wave in waves) {
			WaveManager motion = wave.gameObject.AddComponent<WaveManager> ();
			motion.rotationSpeed = 1;
			motion.degreesPerSecond = 90;
			motion.x = 1;
			motion.y = 3;
		}
		theme.mainWaveRend = waves [0];
		theme.mainWaveOffsetRend = waves [1];
		theme.smallWaveLeftRend = waves [2];
		theme.smallWaveRightRend = waves [3];
		// Creates five themes. The background red steps by 0.1, so theme 2 is (0.2, 0.2, 0.3), and
		// each sprite name carries the theme index.
		theme.theme = Enumerable.Range (0, 5).Select (i => new ThemeManager.Theme {
			backgroundColor = new Color (0.1f * i, 0.2f, 0.3f), mainWave = Art ("MainWave" + i), mainWaveOffset = Art ("MainWaveOffset" + i),
			splash = Art ("Splash" + i), smallWaveLeft = Art ("SmallWaveLeft" + i), smallWaveRight = Art ("SmallWaveRight" + i)
		}).ToArray ();

		Add<SpawnManager> ("SpawnManager");
		MatterObjectPooler matter = Add<MatterObjectPooler> ("MatterObjectPooler");
		// Each pool gets 5 objects. Matter uses layer 8 and antimatter layer 9, each placed at its
		// ConditionManager position.
		matter.pooledAmount = 5;
		matter.pooledObject = Ball ("Matter", 8, ConditionManager.matterPosition, g => g.AddComponent<MatterManager> ().tr = g.GetComponent<TrailRenderer> ());
		AntiMatterObjectPooler antiMatter = Add<AntiMatterObjectPooler> ("AntiMatterObjectPooler");
		antiMatter.pooledAmount = 5;
		antiMatter.pooledObject = Ball ("AntiMatter", 9, ConditionManager.antiMatterPosition, g => g.AddComponent<AntiMatterManager> ().tr = g.GetComponent<TrailRenderer> ());
		Add<AntiMatterInitiate> ("AntiMatterInitiate");

		StarManager stars = Add<StarManager> ("StarManager");
		// Stars use layer 10. The border uses layer 11 and is a 200 by 10 collider at y = -85.
		stars.star = Add<BoxCollider2D> ("Star").gameObject;
		stars.star.layer = 10;
		stars.star.GetComponent<BoxCollider2D> ().size = new Vector2 (10, 10);
		BoxCollider2D border = Add<BoxCollider2D> ("Border");
		border.gameObject.layer = 11;
		border.transform.position = new Vector3 (0, -85);
		border.size = new Vector2 (200, 10);

		Add<ScoreManager> ("ScoreManager");
		SceneManager scene = Add<SceneManager> ("SceneManager");
		scene.scoreText = Label ("Score", scene.gameObject);
		scene.starText = Label ("Stars", scene.gameObject);
		// Ad is a child of the pop-up's revival image, so it is active only when that image is.
		// This relies on Common having just set popUp.
		Buttons (buttons, popUp.UIRevivalImage, "Ad");
	}

	static void Purchase ()
	{
		ButtonManager buttons = Common ();
		PurchasePage page = Add<PurchasePage> ("PurchasePage");
		page.selectedItemSprite = Art ("Selected");
		page.deselectedItemSprite = Art ("Deselected");
		page.UIStarBalance = Label ("StarBalance", page.gameObject);
		page.purchaseItemHolder = Obj ("Items", page.gameObject);
		page.removeADButton = Button ("RemoveAds", buttons.RemoveAds, page.gameObject);
		// Purchase builds its own character set, separate from the main menu's.
		Add<PlayerPurchaseManager> ("PlayerPurchaseManager").purchasableItems = Characters ();
		Shaker shaker = Add<Shaker> ("Shaker");
		shaker.objectToShake = page.purchaseItemHolder;
		shaker.speed = 40;
		shaker.amount = 1;
		shaker.time = 0.5f;
		Labels ("purchase");
		Buttons (buttons, "Back", "RestorePurchase");
		// FreeStar takes an argument, so it cannot go through Buttons. It is wired directly with 0
		// and has no click sound.
		Button ("FreeStar", () => buttons.FreeStar (0));
	}

	static void Stats ()
	{
		ButtonManager buttons = Common ();
		StatsManager stats = Add<StatsManager> ("StatsManager");
		stats.UIBestScore = Label ("BestScore");
		stats.UIGamePlayed = Label ("GamePlayed");
		stats.UITotalScore = Label ("TotalScore");
		stats.UIAverageScore = Label ("AverageScore");
		stats.UITimeSpent = Label ("TimeSpent");
		// The stat values are root Text objects, while Labels adds the localized headings by key.
		Labels ("stats", "best", "game_played", "total_score", "avg", "time_spent");
		Buttons (buttons, "Back", "ShareStats");
	}

	static void Language ()
	{
		ButtonManager buttons = Common ();
		LanguagePage page = Add<LanguagePage> ("LanguagePage");
		page.parent = page.gameObject;
		page.languageTitle = Label ("language", page.gameObject, true);
		page.selectedLanguageButtonSprite = Art ("Selected");
		page.deselectedLanguageButtonSprite = Art ("Deselected");
		// Creates one button per Localize.Languages name. The variable is declared before the
		// lambda so the lambda can capture it; by the time of any click it holds the created
		// button.
		page.buttons = Enum.GetNames (typeof (Localize.Languages)).Select (name => {
			GameObject button = null;
			button = Button (name, () => page.ChangeLanguage (button), page.gameObject);
			Add<Image> ("BG", button);
			return button;
		}).ToArray ();
		Buttons (buttons, "Back");
	}

	static void MoreGamesScene ()
	{
		ButtonManager buttons = Common ();
		MoreGames more = Add<MoreGames> ("MoreGames");
		more.parent = Obj ("Games", more.gameObject);
		// The cell starts inactive and becomes the MoreGames prefab. Clicking a copy calls its
		// Open.
		GamesCell cell = Add<GamesCell> ("GameCell", null, false);
		cell.image = Add<RawImage> ("Image", cell.gameObject);
		cell.gameObject.AddComponent<Button> ().onClick.AddListener (cell.Open);
		more.cell = Engine.Prefab (cell.gameObject);
		Labels ("more_games");
		Buttons (buttons, "Back");
	}
}
