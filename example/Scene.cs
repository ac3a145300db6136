/*
 * Builds the whole object tree under one root named Scene, which stays inactive while every public
 * field is wired and is turned on only at the end. This way, the behaviours' Awake and OnEnable
 * run after their fields are set. Panel and Text also record what they make in panels and texts,
 * the lists that Program.Print reports.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The objects that the game's Unity scene holds, built in code, with every public field that the
/// scripts read wired. It leaves the lobby showing. The engine's part only: no game rule.
/// </summary>
public static class Scene {

	public static List<GameObject> panels = new List<GameObject> ();		//printed while open
	public static List<tk2dTextMesh> texts = new List<tk2dTextMesh> ();		//printed while shown

	/// <summary>
	/// The parent is set before SetActive, so a child of the inactive root is not active in the
	/// hierarchy on its own. Position is a world position, not one relative to the parent, and the
	/// x and y scale also give the box that Physics.Raycast hits.
	/// </summary>
	static GameObject Make (string name, GameObject parent, bool active = true, float x = 0, float y = 0, float scale = 1) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		go.transform.position = new Vector3 (x, y, 0);
		go.transform.localScale = new Vector3 (scale, scale, 1);
		go.SetActive (active);
		return go;
	}

	static GameObject Panel (string name, GameObject parent, bool active = false) {
		GameObject go = Make (name, parent, active);
		panels.Add (go);
		return go;
	}

	static tk2dTextMesh Text (string name, GameObject parent) {
		tk2dTextMesh text = Make (name, parent).AddComponent<tk2dTextMesh> ();
		texts.Add (text);
		return text;
	}

	static AudioSource Sound (string name, GameObject parent) {
		return Make (name, parent).AddComponent<AudioSource> ();
	}

	/// <summary>
	/// Buttons sit at y = -10 with scale 3, so a click hits one whose x lies within 1.5 of the
	/// click's: SpinBtn at x 0 takes -1.5 to 1.5, AutoSpinBtn at 6 takes 4.5 to 7.5. Up shows and
	/// Down starts hidden.
	/// </summary>
	static GameObject Button (string name, GameObject parent, float x) {
		GameObject go = Make (name, parent, true, x, -10, 3);
		go.AddComponent<Collider> ();
		tk2dUIUpDownButton states = go.AddComponent<tk2dUIUpDownButton> ();
		states.upStateGO = Make ("Up", go);
		states.downStateGO = Make ("Down", go, false);
		return go;
	}

	public static void Build () {
		// Cleared first so that building again after the old objects are dropped does not print
		// stale entries.
		panels.Clear ();
		texts.Clear ();
		GameObject root = new GameObject ("Scene");
		// Kept inactive until the end so no behaviour wakes up with unset fields.
		root.SetActive (false);

		Camera camera = Make ("Main Camera", root).AddComponent<Camera> ();
		UILayoutManager layoutManager = Make ("UILayoutManager", root).AddComponent<UILayoutManager> ();
		layoutManager._UICamera = camera;
		layoutManager.background = Make ("Background", root).AddComponent<tk2dUILayout> ();

		GameObject sounds = Make ("SoundManager", root);
		SoundManager soundManager = sounds.AddComponent<SoundManager> ();
		soundManager.rollingSound = Sound ("RollingSound", sounds);
		soundManager.stopReelSound = Sound ("StopReelSound", sounds);
		soundManager.wheelOfFortuneWinSound = Sound ("WheelOfFortuneWinSound", sounds);
		soundManager.buttonClickSound = Sound ("ButtonClickSound", sounds);
		soundManager.instructionSceneSound = Sound ("InstructionSceneSound", sounds);
		soundManager.flipCardSound = Sound ("FlipCardSound", sounds);
		// Six sources, WinSoundTheme1 to WinSoundTheme6, at indices 0 to 5 of winSounds.
		soundManager.winSounds = Enumerable.Range (1, 6).Select (i => Sound ("WinSoundTheme" + i, sounds)).ToArray ();

		Make ("FacebookLoginScript", root).AddComponent<FacebookLoginScript> ();

		GameObject purchase = Make ("PurchasePopUp", root);
		PurchasePopUp purchasePopUp = purchase.AddComponent<PurchasePopUp> ();
		purchasePopUp.PurchasePopUpObject = Panel ("PurchasePopUpObject", purchase, true);
		Text ("PurchaseMessage", purchasePopUp.PurchasePopUpObject);
		Panel ("InApp", root, true).AddComponent<InAppManager> ();

		//Art is missing: blank placeholder sprites, and the reel symbols as prefabs
		GameObject prefabs = Make ("Prefabs", root, false);
		// The Prefabs parent is inactive, so these seven symbols and their ReelObject behaviours
		// never run or show; all three reels get this same array.
		Transform[] symbols = new Transform[7];
		for (int i = 0; i < symbols.Length; i++) {
			GameObject symbol = Make ("Symbol" + i, prefabs);
			symbol.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "symbol" + i };
			symbol.AddComponent<ReelObject> ();
			symbols [i] = symbol.transform;
		}

		GameObject lobby = Panel ("Lobby", root, true);
		GameObject settings = Panel ("Settings", lobby, true);
		SettingsPopup settingsPopup = settings.AddComponent<SettingsPopup> ();
		settings.AddComponent<ShowWheelOfFortune> ();
		settingsPopup.FacebookLogin = Make ("LoginButton", settings);
		settingsPopup.FacebookLogged = Make ("LoggedIn", settings);
		settingsPopup.FBName = Text ("FBName", settingsPopup.FacebookLogged);

		GameObject game = Panel ("Game", root);
		GuiManager guiManager = Make ("GuiManager", root).AddComponent<GuiManager> ();
		guiManager.lobbyPanel = lobby;
		guiManager.gamePanel = game;

		SlotMachine slot = Make ("SlotMachine", game).AddComponent<SlotMachine> ();
		slot.allReel = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// Reels stand at x = -4, 0 and 4 on the row y = 4.
			GameObject reel = Make ("Reel" + (i + 1), game, true, 4 * i - 4, 4);
			reel.AddComponent<Reel> ().reelObjects = symbols;
			slot.allReel [i] = reel.transform;
		}
		slot.topCollider = Make ("TopCollider", game);
		slot.txtTotalWin = Text ("Win", game);
		slot.txttotalCredits = Text ("Credits", game);
		slot.txtLevelNumber = Text ("Level", game);
		slot.txtTestingInfo = Text ("TestingInfo", game);
		slot.freeSpinsGroup = Panel ("FreeSpinsGroup", game);
		slot.txtFreeSpin = Text ("FreeSpins", slot.freeSpinsGroup);
		slot.instructionPanel = Panel ("Instructions", game);
		slot.bgBlack = Panel ("BgBlack", game);
		// Only entry 6 gets an object; the other seven stay null.
		slot.popups = new Transform[8];
		slot.popups [6] = Panel ("FreeSpinPopup", game).transform;
		slot.freeSpinMoneyWon = Text ("FreeSpinMessage", slot.popups [6].gameObject);
		slot.wheelOfFortune = Panel ("WheelOfFortune", game);

		MenuController menu = Make ("MenuController", game).AddComponent<MenuController> ();
		menu.StopBtn = Panel ("StopBtn", game);
		menu.betText = Text ("Bet", game);
		menu.totalBetText = Text ("TotalBet", game);
		// The order matters: index 0 is the spin button, 1 the auto-spin button.
		menu.mainDoubleButtonsWithCollider = new GameObject[] { Button ("SpinBtn", game, 0), Button ("AutoSpinBtn", game, 6) };

		LineManager lineManager = Make ("LineManager", game).AddComponent<LineManager> ();
		// Five lines, one per LinePattern entry, hidden until lit; Print reports the indices of
		// the active ones.
		lineManager.Lines = Enumerable.Range (0, 5).Select (i => Make ("Line" + i, game, false)).ToArray ();

		ProgressBar progressBar = Make ("ProgressBar", game).AddComponent<ProgressBar> ();
		progressBar.ProgressBg = Make ("ProgressBg", game);
		progressBar.progressAnimation = Make ("ProgressAnimation", game);
		progressBar.transperentBg = Panel ("TransparentBg", game);
		progressBar.ProgressText = Text ("LevelUp", game).gameObject;
		// Added by hand because Text records texts only, not panels.
		panels.Add (progressBar.ProgressText);

		slot.PickTheCard = Panel ("PickTheCard", game);
		CardTouchListener cards = slot.PickTheCard.AddComponent<CardTouchListener> ();
		cards.CardSprite = new Sprite { name = "card_back" };
		cards.allCards = Enumerable.Range (1, 10).Select (i => new Sprite { name = "card" + i }).ToArray ();
		cards.Cards = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			// Two rows of five: i % 5 gives x = -8, -4, 0, 4, 8, the first five sit at y = 2 and
			// the rest at y = -2. Scale 3 makes each click box 3 wide, so neighbours do not
			// overlap.
			GameObject card = Make ("back" + (i + 1), slot.PickTheCard, true, 4 * (i % 5) - 8, i < 5 ? 2 : -2, 3);
			card.tag = "Card";
			card.AddComponent<SpriteRenderer> ().sprite = cards.CardSprite;
			card.AddComponent<Collider> ();
			cards.Cards [i] = card;
		}
		cards.bonusText = Text ("Bonus", slot.PickTheCard);
		cards.PopupCardGame = Panel ("CardPopup", slot.PickTheCard);
		cards.TextPopupCardGame = Text ("CardPopupMessage", cards.PopupCardGame);

		// Turning the root on wakes each behaviour whose parents are all active, the lobby's
		// included; those under the Game panel wait until it is shown.
		root.SetActive (true);
	}
}
