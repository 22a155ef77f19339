/*
 * Builds every object of the game scene from code when a scene named "game" loads. It wires the
 * controllers, board, pawns, cameras and many popup menus to each other through their public
 * fields. Seven top-level roots are made inactive by root, children hang under them through child,
 * and panels that must stay hidden after start are switched off one by one through hidden. build
 * activates the roots only at its end. Board squares and the per-square UI rows come from
 * BoardTable, and helpers at the bottom give each kind of item its renderer, text, collider and
 * material.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the game scene's objects when the engine loads "game". Each top-level object is made
/// inactive, wired, and activated at the end, so Awake sees its fields set. Tappable objects get
/// a BoxCollider.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Subscribes once at startup; each load of a scene named "game" after that runs build.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void register()
	{
		SceneManager.sceneLoaded += sceneLoaded;
	}

	static void sceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (scene.name == "game")
			build();
	}

	static void build()
	{
		// InputManager first, so its Update runs before every other script's.
		GameObject input = root("InputManager");
		input.AddComponent<InputManager>();

		// One root carries the menu controller, sound effects, time and chance controllers, so
		// they all start when that root is activated.
		GameObject controllers = root("GameController");
		GameMenuController menu = controllers.AddComponent<GameMenuController>();
		MenuScene.addSoundEffects(controllers);
		controllers.AddComponent<TimeController>();
		controllers.AddComponent<ChanceController>();

		// The PhotonView is added before OnlineController, so it is already on the object when
		// OnlineController is attached.
		GameObject online = root("OnlineController");
		online.AddComponent<PhotonView>();
		online.AddComponent<OnlineController>();

		// The board is built before the pawns because the loop below fills ownerMarks on the
		// LandsController returned here.
		LandsController lands = buildBoard();

		GameObject pawnsRoot = root("Pawns");
		PawnController pawnController = pawnsRoot.AddComponent<PawnController>();
		DiceController diceController = pawnsRoot.AddComponent<DiceController>();
		// The game scene reuses the dice demo's template and table but places them away from the
		// board, with the die 10 units above the table (y -20 against -30).
		GameObject dieTemplate = DiceScene.makeDieTemplate();
		dieTemplate.transform.localPosition = new Vector3(-20, -20, 0);
		GameObject table = DiceScene.makeTable();
		table.transform.localPosition = new Vector3(-20, -30, 0);
		diceController.diceTemplate = dieTemplate;
		diceController.table = table.GetComponent<BoxCollider>();
		pawnController.diceController = diceController;
		// The per-player arrays match by index: player i gets colorNames[i], colors[i],
		// materials[i], pawns[i] and ownerMarks[i].
		string[] colorNames = { "Red", "Blue", "Green", "Yellow" };
		pawnController.colors = new Color[] { new Color(0.9f, 0.15f, 0.1f), new Color(0.15f, 0.4f, 0.95f), new Color(0.1f, 0.75f, 0.2f), new Color(0.95f, 0.8f, 0.1f) };
		pawnController.materials = new Material[4];
		pawnController.pawns = new PawnScript[4];
		lands.ownerMarks = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each material is shared by the pawn and its owner mark, so both show the same
			// colour. Pawns sit at x -0.3, -0.1, 0.1 and 0.3, so the four do not overlap on one
			// square.
			pawnController.materials[i] = material(colorNames[i], pawnController.colors[i]);
			GameObject pawn = hidden(pawnsRoot, colorNames[i] + "Pawn");
			pawn.transform.localPosition = new Vector3(-0.3f + 0.2f * i, 0, 0);
			pawn.AddComponent<MeshRenderer>().material = pawnController.materials[i];
			pawn.AddComponent<AudioSource>().clip = MenuScene.blankClip("pawnStep");
			pawnController.pawns[i] = pawn.AddComponent<PawnScript>();

			// Owner marks hang under the board rather than under the pawns, and stay inactive
			// after the board root is switched on.
			GameObject mark = hidden(lands.gameObject, colorNames[i] + "OwnerMark");
			mark.AddComponent<MeshRenderer>().material = pawnController.materials[i];
			mark.AddComponent<Rigidbody>();
			lands.ownerMarks[i] = mark;
		}

		GameObject cameras = root("Cameras");
		ChangeCameraScript cameraSwitch = cameras.AddComponent<ChangeCameraScript>();
		// The main and top cameras sit at z -50 and -60. Cameras and lights are listed in the same
		// order, so index 0 is the main view and index 1 the top view in both arrays.
		GameObject mainCamera = child(cameras, "Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.transform.localPosition = new Vector3(0, 0, -50);
		GameObject topCamera = child(cameras, "Top Camera");
		topCamera.transform.localPosition = new Vector3(0, 0, -60);
		cameraSwitch.cameras = new Camera[] { mainCamera.AddComponent<Camera>(), topCamera.AddComponent<Camera>() };
		cameraSwitch.lights = new Light[] { child(cameras, "Main Light").AddComponent<Light>(), child(cameras, "Top Light").AddComponent<Light>() };
		// The music source is set to loop a blank clip but starts disabled.
		GameObject music = child(cameras, "GameMusic");
		AudioSource musicSource = music.AddComponent<AudioSource>();
		musicSource.clip = MenuScene.blankClip("gameMusic");
		musicSource.loop = true;
		musicSource.enabled = false;
		music.AddComponent<GameMusicScript>();

		// The UI root is filled last. Mini info and the UI dice go straight onto the menu
		// controller, and buildGameUI also fills pawnController.infoPanels.
		GameObject ui = root("UI");
		menu.miniInfo = miniInfo(ui, "MiniInfo");
		menu.uiDices = buildUIDices(ui);
		buildGameUI(ui, menu, pawnController);
		buildPopups(ui, menu);

		// Awake runs inside each SetActive call, so the roots' scripts wake in this order; objects
		// made with hidden stay off.
		input.SetActive(true);
		controllers.SetActive(true);
		online.SetActive(true);
		lands.gameObject.SetActive(true);
		pawnsRoot.SetActive(true);
		cameras.SetActive(true);
		ui.SetActive(true);
	}

	// Squares 0..39 in board order under LandsController, laid round the board; the templates for owner marks (made with the pawns), mortgage block, house and hotel.
	static LandsController buildBoard()
	{
		// Each square is a child named after its id, so square 7's object is called "7". Its
		// LandScript is copied field by field from BoardTable row id, with an empty Russian title.
		GameObject board = root("Board");
		LandsController lands = board.AddComponent<LandsController>();
		lands.landObjects = new LandScript[40];
		for (int id = 0; id < 40; id++)
		{
			BoardTable.Square row = BoardTable.squares[id];
			GameObject square = child(board, id.ToString());
			square.tag = "LandBoardItem";
			square.transform.localPosition = squarePosition(id);
			square.AddComponent<BoxCollider>();
			// The square's material is named after its title, and the same instance becomes
			// land.popupImage, so the board square and its popups show one material.
			Material image = material(row.title, Color.white);
			square.AddComponent<MeshRenderer>().material = image;
			LandScript land = square.AddComponent<LandScript>();
			land.id = id;
			land.type = row.type;
			land.group = row.group;
			land.titleEnglish = row.title;
			land.titleRussian = string.Empty;
			land.price = row.price;
			land.rent = row.rent;
			land.housePrice = row.housePrice;
			land.houseRents = row.houseRents;
			land.tax = row.tax;
			land.bonus = row.bonus;
			land.popupImage = image;
			lands.landObjects[id] = land;
		}

		// The mortgage block's copies are named after their square; the tag lets a tap on one
		// open that square.
		GameObject block = hidden(board, "MortgageBlock");
		block.tag = "LandBoardItem";
		block.AddComponent<MeshRenderer>().material = material("MortgageBlock", Color.grey);
		block.AddComponent<Rigidbody>();
		block.AddComponent<BoxCollider>();
		lands.mortgageBlock = block;
		// The house and hotel templates get a Rigidbody but, unlike the mortgage block, no
		// collider.
		GameObject house = hidden(board, "House");
		house.AddComponent<MeshRenderer>().material = material("House", Color.green);
		house.AddComponent<Rigidbody>();
		lands.houseObject = house;
		GameObject hotel = hidden(board, "Hotel");
		hotel.AddComponent<MeshRenderer>().material = material("Hotel", Color.red);
		hotel.AddComponent<Rigidbody>();
		lands.hotelObject = hotel;
		return lands;
	}

	/// <summary>
	/// Lays the 40 squares on the edge of a 10 by 10 square, ten per side: up the left side, across
	/// the top, down the right side and back along the bottom. Corners 0, 10, 20 and 30 land at
	/// (0,0), (0,10), (10,10) and (10,0). For example, id 15 gives (5,10,0), id 25 gives (10,5,0)
	/// and id 35 gives (5,0,0).
	/// </summary>
	static Vector3 squarePosition(int id)
	{
		if (id < 10)
			return new Vector3(0, id, 0);
		if (id < 20)
			return new Vector3(id - 10, 10, 0);
		if (id < 30)
			return new Vector3(10, 30 - id, 0);
		return new Vector3(40 - id, 0, 0);
	}

	static UIDicesScript buildUIDices(GameObject ui)
	{
		GameObject holder = child(ui, "UIDices");
		UIDicesScript uiDices = holder.AddComponent<UIDicesScript>();
		uiDices.dices = new Transform[] { hidden(holder, "UIDice1").transform, hidden(holder, "UIDice2").transform };
		// Indexed by the face value (1-6); index 0 is unused.
		uiDices.rotations = new Vector3[] { Vector3.zero, new Vector3(0, 0, 0), new Vector3(-90, 0, 0), new Vector3(0, 90, 0), new Vector3(0, -90, 0), new Vector3(90, 0, 0), new Vector3(180, 0, 0) };
		return uiDices;
	}

	static void buildGameUI(GameObject ui, GameMenuController menu, PawnController pawnController)
	{
		// The whole game UI starts hidden under the UI root.
		GameObject gameUI = hidden(ui, "GameUI");
		menu.popups.gameUI = gameUI;

		GameObject main = child(gameUI, "MainButtons");
		menu.positionPanels.mainButtonsPanel = main;
		// button returns active items, so roll, end-turn and bankrupt are switched off right after
		// creation, while build and mortgage stay active in the panel.
		menu.rollButton = button(main, "RollButton", "ROLL");
		menu.rollButton.SetActive(false);
		menu.endTurnButton = button(main, "EndTurnButton", "END TURN");
		menu.endTurnButton.SetActive(false);
		menu.bankruptButton = button(main, "BankruptButton", "BANKRUPT");
		menu.bankruptButton.SetActive(false);
		// The bankrupt button carries its own panel script. Its video button is a child of the
		// bankrupt button, so it hides whenever that button is off.
		menu.bankruptButton.AddComponent<BankruptPanelScript>().rewardedVideoButton = button(menu.bankruptButton, "VideoPayDebtButton", "PAY DEBT FOR A VIDEO");
		GameObject buildButton = button(main, "BuildButton", "BUILD");
		GameObject mortgageButton = button(main, "MortgageButton", "MORTGAGE");

		// The build and mortgage panels start hidden; each holds a hint and a DONE button.
		GameObject buildPanel = hidden(gameUI, "BuildPanel");
		label(buildPanel, "Hint", "TAP YOUR SQUARE TO BUILD");
		button(buildPanel, "BuildFinishButton", "DONE");
		menu.positionPanels.buildPanel = buildPanel;
		GameObject mortgagePanel = hidden(gameUI, "MortgagePanel");
		label(mortgagePanel, "Hint", "TAP YOUR SQUARE TO MORTGAGE");
		button(mortgagePanel, "MortgageFinishButton", "DONE");
		menu.positionPanels.mortgagePanel = mortgagePanel;

		button(gameUI, "PauseButton", "PAUSE");
		button(gameUI, "SwitchCameraButton", "CAMERA");

		// Panel 0 shows the human, so only panels 1-3 trade and message; activate renames the
		// buttons after the player each panel shows.
		pawnController.infoPanels = new InfoPanelScript[4];
		// Panel i stores its trade button at index i - 1.
		GameObject[] tradeButtons = new GameObject[3];
		for (int i = 0; i < 4; i++)
		{
			GameObject panel = child(gameUI, "InfoPanel" + i);
			InfoPanelScript info = panel.AddComponent<InfoPanelScript>();
			info.title = label(panel, "Name", string.Empty);
			info.activeMarker = child(panel, "ActiveMarker");
			label(info.activeMarker, "Text", "TURN");
			info.bankruptMarker = hidden(panel, "BankruptMarker");
			label(info.bankruptMarker, "Text", "BANKRUPT");
			info.cashValue = label(panel, "Cash", string.Empty);
			info.netWorthValue = label(panel, "NetWorth", string.Empty);
			info.miniInfo = miniInfo(panel, "CashChange");
			info.messageText = miniInfo(panel, "Message");
			info.timerText = label(panel, "Timer", string.Empty);
			// The timer label gets a hider with dontShowInSoloMode set.
			info.timerText.gameObject.AddComponent<GameTypeGameObjectHider>().dontShowInSoloMode = true;
			// landIcons is indexed by square id. Only the 28 ownable ids get an icon, so the other
			// 12 entries stay null, and every icon starts with its renderer off.
			info.landIcons = new CardIconScript[40];
			for (int id = 0; id < 40; id++)
			{
				if (!BoardTable.isOwnable(id))
					continue;
				GameObject icon = child(panel, "Icon" + id);
				MeshRenderer iconRenderer = icon.AddComponent<MeshRenderer>();
				iconRenderer.material = material("Icon" + id, Color.white);
				iconRenderer.enabled = false;
				info.landIcons[id] = icon.AddComponent<CardIconScript>();
			}
			// No card icons are built, so cardIcons is an empty array rather than null.
			info.cardIcons = new CardIconScript[0];
			if (i > 0)
			{
				info.tradeButton = button(panel, "TradeButton" + i, "TRADE");
				info.messageButton = button(panel, "MessageButton" + i, "MESSAGE");
				tradeButtons[i - 1] = info.tradeButton;
			}
			pawnController.infoPanels[i] = info;
		}
		// The array order is build, mortgage, then the trade buttons of panels 1, 2 and 3.
		menu.playerActionButtons = new GameObject[] { buildButton, mortgageButton, tradeButtons[0], tradeButtons[1], tradeButtons[2] };
	}

	static void buildPopups(GameObject ui, GameMenuController menu)
	{
		// Each popup root is created hidden under the UI and stored in menu.popups or a menu
		// field. Most button names carry their menu as prefix, as in BuyMenu_BuyButton, but
		// NewGameButton and MenuButton repeat across menus.
		menu.popups.startMenu = buildStartMenu(ui);
		menu.popups.queueMenu = buildQueueMenu(ui);

		GameObject pause = hidden(ui, "PauseMenu");
		pause.AddComponent<PauseMenuScript>();
		label(pause, "Title", "PAUSED");
		menu.pauseButtons = child(pause, "PauseButtons");
		button(menu.pauseButtons, "PauseMenu_ResumeButton", "RESUME");
		button(menu.pauseButtons, "RulesButton", "RULES");
		button(menu.pauseButtons, "NewGameButton", "NEW GAME");
		button(menu.pauseButtons, "MenuButton", "MENU");
		button(menu.pauseButtons, "QuitButton", "QUIT");
		menu.popups.pauseMenu = pause;

		GameObject load = hidden(ui, "LoadSavedGameMenu");
		load.AddComponent<LoadSavedGameMenuScript>();
		label(load, "Title", "CONTINUE THE SAVED GAME?");
		button(load, "LoadSavedGameMenu_ContinueButton", "CONTINUE");
		button(load, "NewGameButton", "NEW GAME");
		menu.popups.loadSavedGameMenu = load;

		menu.popups.lobbyMenu = buildLobbyMenu(ui);

		GameObject buy = hidden(ui, "BuyMenu");
		BuyMenuScript buyMenu = buy.AddComponent<BuyMenuScript>();
		buyMenu.popupImageMeshRenderer = image(buy, "Image");
		buyMenu.title = label(buy, "Title", string.Empty);
		// The buy and land info menus each build all three detail blocks; only the land block gets
		// the house rows.
		buyMenu.landPriceDetails = priceDetails(buy, "LandDetails", true);
		buyMenu.transportPriceDetails = priceDetails(buy, "TransportDetails", false);
		buyMenu.companyPriceDetails = priceDetails(buy, "CompanyDetails", false);
		button(buy, "BuyMenu_BuyButton", "BUY");
		button(buy, "BuyMenu_AuctionButton", "AUCTION");
		// Only the decline button here clicks itself, so an unanswered buy offer ends as not
		// bought.
		autoClick(button(buy, "BuyMenu_DontBuyButton", "DON'T BUY"));
		buyMenu.rewardedVideoButton = button(buy, "BuyMenu_VideoBuyButton", "BUY FOR A VIDEO");
		menu.popups.buyMenu = buy;

		menu.popups.auctionMenu = buildAuctionMenu(ui);
		menu.popups.tradeMenu = buildTradeMenu(ui);

		GameObject tradeInfo = hidden(ui, "TradeInfoMenu");
		TradeInfoMenu tradeInfoMenu = tradeInfo.AddComponent<TradeInfoMenu>();
		label(tradeInfo, "Title", "TRADE");
		// Each side panel gets a Name and a Gives label: the a side on the left, the b side on the
		// right.
		tradeInfoMenu.leftPanel = child(tradeInfo, "LeftPanel").transform;
		tradeInfoMenu.rightPanel = child(tradeInfo, "RightPanel").transform;
		tradeInfoMenu.aTitle = label(tradeInfoMenu.leftPanel.gameObject, "Name", string.Empty);
		tradeInfoMenu.aCash = label(tradeInfoMenu.leftPanel.gameObject, "Gives", string.Empty);
		tradeInfoMenu.bTitle = label(tradeInfoMenu.rightPanel.gameObject, "Name", string.Empty);
		tradeInfoMenu.bCash = label(tradeInfoMenu.rightPanel.gameObject, "Gives", string.Empty);
		autoClick(button(tradeInfo, "TradeInfoMenu_OKButton", "OK"));
		menu.popups.tradeInfoMenu = tradeInfo;

		GameObject landInfo = hidden(ui, "LandInfoMenu");
		LandInfoMenu landInfoMenu = landInfo.AddComponent<LandInfoMenu>();
		landInfoMenu.popupImageMeshRenderer = image(landInfo, "Image");
		landInfoMenu.title = label(landInfo, "Title", string.Empty);
		landInfoMenu.ownerLabel = label(landInfo, "OwnerLabel", string.Empty);
		landInfoMenu.ownerName = label(landInfo, "OwnerName", string.Empty);
		landInfoMenu.mortgagedLayer = hidden(landInfo, "MortgagedLayer");
		label(landInfoMenu.mortgagedLayer, "Text", "MORTGAGED");
		landInfoMenu.landPriceDetails = priceDetails(landInfo, "LandDetails", true);
		landInfoMenu.transportPriceDetails = priceDetails(landInfo, "TransportDetails", false);
		landInfoMenu.companyPriceDetails = priceDetails(landInfo, "CompanyDetails", false);
		landInfoMenu.tradeButton = button(landInfo, "LandInfoMenu_TradeButton", "TRADE");
		landInfoMenu.mortgageButton = button(landInfo, "LandInfoMenu_MortgageButton", "MORTGAGE");
		landInfoMenu.buildButton = button(landInfo, "LandInfoMenu_BuildButton", "BUILD");
		autoClick(button(landInfo, "LandInfoMenu_CloseButton", "CLOSE"));
		menu.popups.landInfoMenu = landInfo;

		GameObject mortgage = hidden(ui, "MortgageMenu");
		MortgageMenuScript mortgageMenu = mortgage.AddComponent<MortgageMenuScript>();
		mortgageMenu.popupImageMeshRenderer = image(mortgage, "Image");
		mortgageMenu.title = label(mortgage, "Title", string.Empty);
		mortgageMenu.mortgagePrice = label(mortgage, "Price", string.Empty);
		mortgageMenu.mortgageButton = button(mortgage, "MortgageMenu_MortgageButton", "MORTGAGE");
		mortgageMenu.unmortageButton = button(mortgage, "MortgageMenu_UnmortgageButton", "UNMORTGAGE");
		autoClick(button(mortgage, "MortgageMenu_CloseButton", "CLOSE"));
		menu.popups.mortgageMenu = mortgage;

		GameObject build = hidden(ui, "BuildMenu");
		BuildMenuScript buildMenu = build.AddComponent<BuildMenuScript>();
		buildMenu.popupImageMeshRenderer = image(build, "Image");
		buildMenu.title = label(build, "Title", string.Empty);
		buildMenu.priceDetails = priceDetails(build, "Details", true);
		// Four house markers, House1 to House4, and a hotel marker all start hidden.
		buildMenu.houses = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			buildMenu.houses[i] = hidden(build, "House" + (i + 1));
			label(buildMenu.houses[i], "Text", "HOUSE");
		}
		buildMenu.hotel = hidden(build, "Hotel");
		label(buildMenu.hotel, "Text", "HOTEL");
		buildMenu.totalLabel = label(build, "TotalLabel", string.Empty);
		buildMenu.totalValue = label(build, "TotalValue", string.Empty);
		buildMenu.buyHouseButton = button(build, "BuildMenu_BuyHouseButton", "+ HOUSE");
		buildMenu.buyHotelButton = button(build, "BuildMenu_BuyHotelButton", "+ HOTEL");
		buildMenu.sellButton = button(build, "BuildMenu_SellButton", "SELL");
		// The close button reads PAY, and its TextMesh is stored in closeButtonText.
		buildMenu.closeButton = button(build, "BuildMenu_CloseButton", "PAY");
		buildMenu.closeButtonText = buildMenu.closeButton.GetComponent<TextMesh>();
		autoClick(button(build, "BuildMenu_CancelButton", "CANCEL"));
		menu.popups.buildMenu = build;

		GameObject info = hidden(ui, "InfoMenu");
		InfoMenuScript infoMenu = info.AddComponent<InfoMenuScript>();
		infoMenu.popupImage = image(info, "Image");
		infoMenu.playerName = label(info, "PlayerName", string.Empty);
		infoMenu.title = label(info, "Title", string.Empty);
		infoMenu.message = label(info, "Message", string.Empty);
		infoMenu.message2 = label(info, "Message2", string.Empty);
		autoClick(button(info, "ChanceMenu_OKButton", "OK"));
		menu.popups.infoMenu = info;

		GameObject jail = hidden(ui, "JailMenu");
		JailMenu jailMenu = jail.AddComponent<JailMenu>();
		label(jail, "Title", "YOU ARE IN JAIL");
		jailMenu.payButton = button(jail, "JailMenu_PayButton", "PAY 0.50M");
		jailMenu.useCardButton = button(jail, "JailMenu_UseCardButton", "USE CARD");
		// In the jail menu the roll button is the one that clicks itself, so an idle jail turn
		// rolls.
		autoClick(button(jail, "JailMenu_RollButton", "ROLL FOR A DOUBLE"));
		menu.popups.jailMenu = jail;

		GameObject bankrupt = hidden(ui, "BankruptMenu");
		BankruptMenuScript bankruptMenu = bankrupt.AddComponent<BankruptMenuScript>();
		bankruptMenu.pawn = image(bankrupt, "Pawn");
		bankruptMenu.playerName = label(bankrupt, "PlayerName", string.Empty);
		label(bankrupt, "Text", "IS BANKRUPT");
		autoClick(button(bankrupt, "BankruptMenu_OKButton", "OK"));
		menu.popups.bankruptMenu = bankrupt;

		menu.popups.winLooseMenu = buildWinLooseMenu(ui);

		GameObject prompt = hidden(ui, "PlayerBankruptPromtMenu");
		prompt.AddComponent<PlayerBankruptPromtMenu>();
		label(prompt, "Title", "DECLARE BANKRUPTCY?");
		button(prompt, "PlayerBankruptPromtMenu_YesButton", "YES");
		button(prompt, "PlayerBankruptPromtMenu_CancelButton", "CANCEL");
		menu.popups.playerBankruptPromtMenu = prompt;

		GameObject rules = hidden(ui, "RulesMenu");
		label(rules, "Title", "RULES");
		label(rules, "Text", "Roll the dice, buy squares, collect rent. Own a whole colour group to build houses and a hotel. The last player who is not bankrupt wins.");
		button(rules, "RulesMenuBackButton", "BACK");
		menu.popups.rulesMenu = rules;

		GameObject loading = hidden(ui, "LoadingPage");
		label(loading, "Text", "LOADING...");
		menu.popups.loadingPage = loading;

		menu.popups.messagesPage = buildMessagesMenu(ui);
	}

	/// <summary>
	/// The sliders run from 2 to 4 players in steps of 1, starting at 4. Starting cash runs from
	/// 10000 to 25000 in steps of 5000, starting at 15000, so the steps are 10000, 15000, 20000 and
	/// 25000.
	/// </summary>
	static GameObject buildStartMenu(GameObject ui)
	{
		GameObject start = hidden(ui, "StartMenu");
		StartMenuScript startMenu = start.AddComponent<StartMenuScript>();
		label(start, "Title", "NEW GAME");
		label(start, "PlayersLabel", "PLAYERS");
		startMenu.number2 = label(start, "Number2", "2");
		startMenu.number3 = label(start, "Number3", "3");
		startMenu.number4 = label(start, "Number4", "4");
		startMenu.numberOfPlayers = slider(start, "StartMenu_NumberOfPlayers", 2, 4, 1, 4);
		label(start, "CashLabel", "STARTING CASH");
		startMenu.initialCash = slider(start, "StartMenu_InitialCash", 10000, 25000, 5000, 15000);
		label(start, "RentInJailLabel", "RENT IN JAIL");
		// The rent-in-jail check box shows ON or OFF in its own TextMesh. Its defaultValue is left
		// false, so setup shows OFF, and CheckBoxScript matches a tap against the object name
		// StartMenu_RentInJail.
		GameObject checkBox = tappable(start, "StartMenu_RentInJail", string.Empty);
		startMenu.rentInJail = checkBox.AddComponent<CheckBoxScript>();
		startMenu.rentInJail.valueText = checkBox.GetComponent<TextMesh>();
		startMenu.activeButtonMaterial = material("ActiveButton", Color.white);
		startMenu.passiveButtonMaterial = material("PassiveButton", Color.grey);

		string[] robots = { "JOHN", "ROBERT", "AMY" };
		string[] levels = { "EASY", "NORMAL", "HARD" };
		GameObject[] rows = new GameObject[3];
		TextMesh[][] texts = new TextMesh[3][];
		MeshRenderer[][] buttons = new MeshRenderer[3][];
		// Each computer player gets a row named StartMenu_P1 to StartMenu_P3 with three level
		// buttons named StartMenu_P{row}_H{level}; the HARD button of the second row, for example,
		// is StartMenu_P2_H3. Their texts and renderers are gathered in jagged arrays, then split
		// into the player1 to player3 fields.
		for (int p = 0; p < 3; p++)
		{
			rows[p] = child(start, "StartMenu_P" + (p + 1));
			label(rows[p], "Name", robots[p]);
			texts[p] = new TextMesh[3];
			buttons[p] = new MeshRenderer[3];
			for (int h = 0; h < 3; h++)
			{
				GameObject level = button(rows[p], "StartMenu_P" + (p + 1) + "_H" + (h + 1), levels[h]);
				texts[p][h] = level.GetComponent<TextMesh>();
				buttons[p][h] = level.GetComponent<MeshRenderer>();
			}
		}
		startMenu.player1 = rows[0];
		startMenu.player1Hardness = texts[0];
		startMenu.player1HardnessButtons = buttons[0];
		startMenu.player2 = rows[1];
		startMenu.player2Hardness = texts[1];
		startMenu.player2HardnessButtons = buttons[1];
		startMenu.player3 = rows[2];
		startMenu.player3Hardness = texts[2];
		startMenu.player3HardnessButtons = buttons[2];
		button(start, "StartMenu_StartButton", "START");
		return start;
	}

	/// <summary>
	/// Builds four rows numbered 1 to 4, each with an image and an empty name label; the OK button
	/// is kept on the menu.
	/// </summary>
	static GameObject buildQueueMenu(GameObject ui)
	{
		GameObject queue = hidden(ui, "QueueMenu");
		QueueMenuScript queueMenu = queue.AddComponent<QueueMenuScript>();
		label(queue, "Title", "TURN ORDER");
		queueMenu.numbers = new TextMesh[4];
		queueMenu.names = new TextMesh[4];
		queueMenu.pawns = new MeshRenderer[4];
		for (int i = 0; i < 4; i++)
		{
			queueMenu.numbers[i] = label(queue, "Number" + i, (i + 1).ToString());
			queueMenu.pawns[i] = image(queue, "Pawn" + i);
			queueMenu.names[i] = label(queue, "Name" + i, string.Empty);
		}
		queueMenu.okButton = button(queue, "QueueMenu_OKButton", "OK");
		return queue;
	}

	/// <summary>
	/// Each of the four player rows starts hidden with its number, pawn image and name. The start
	/// and retry buttons are switched off after creation.
	/// </summary>
	static GameObject buildLobbyMenu(GameObject ui)
	{
		GameObject lobby = hidden(ui, "LobbyMenu");
		LobbyMenuScript lobbyMenu = lobby.AddComponent<LobbyMenuScript>();
		lobbyMenu.playerName = label(lobby, "PlayerName", string.Empty);
		lobbyMenu.infoText = label(lobby, "Info", string.Empty);
		lobbyMenu.playerGameObjects = new GameObject[4];
		lobbyMenu.players = new TextMesh[4];
		lobbyMenu.playerNumbers = new TextMesh[4];
		lobbyMenu.pawns = new MeshRenderer[4];
		for (int i = 0; i < 4; i++)
		{
			lobbyMenu.playerGameObjects[i] = hidden(lobby, "Player" + i);
			lobbyMenu.playerNumbers[i] = label(lobbyMenu.playerGameObjects[i], "Number", (i + 1).ToString());
			lobbyMenu.pawns[i] = image(lobbyMenu.playerGameObjects[i], "Pawn");
			lobbyMenu.players[i] = label(lobbyMenu.playerGameObjects[i], "Name", string.Empty);
		}
		lobbyMenu.startButton = button(lobby, "LobbyMenu_StartButton", "START");
		lobbyMenu.startButton.SetActive(false);
		lobbyMenu.retryButton = button(lobby, "LobbyMenu_RetryButton", "RETRY");
		lobbyMenu.retryButton.SetActive(false);
		button(lobby, "LobbyMenu_ChangeButton", "CHANGE ROOM");
		button(lobby, "MenuButton", "MENU");
		return lobby;
	}

	/// <summary>
	/// Builds two hidden pages. Page 1 offers to join, with a 15-second timer. Page 2 runs the
	/// bidding, with a 10-second timer on the bid panel. Each timer reports to the auction menu
	/// through a method name, page1TimerFinished or page2TimerFinished.
	/// </summary>
	static GameObject buildAuctionMenu(GameObject ui)
	{
		GameObject auction = hidden(ui, "AuctionMenu");
		AuctionMenuScript auctionMenu = auction.AddComponent<AuctionMenuScript>();
		label(auction, "Title", "AUCTION");

		GameObject page1 = hidden(auction, "Page1");
		// Each page has its own land name and image; these are gathered at the end into landNames
		// and popupImages, page 1 first.
		TextMesh name1 = label(page1, "LandName", string.Empty);
		MeshRenderer image1 = image(page1, "Image");
		auctionMenu.priceText = label(page1, "Price", string.Empty);
		auctionMenu.priceDetails = priceDetails(page1, "Details", true);
		timer(page1, auctionMenu, 15, "page1TimerFinished");
		button(page1, "AuctionMenu_SubmitButton", "JOIN");
		button(page1, "AuctionMenu_DeclineButton", "DECLINE");
		auctionMenu.page1 = page1;

		GameObject page2 = hidden(auction, "Page2");
		TextMesh name2 = label(page2, "LandName", string.Empty);
		MeshRenderer image2 = image(page2, "Image");
		auctionMenu.page2LandTitle = label(page2, "Title", string.Empty);
		auctionMenu.landIcon = image(page2, "LandIcon");
		auctionMenu.currentBidPlayerName = label(page2, "CurrentBidder", string.Empty);
		auctionMenu.currentBidPrice = label(page2, "CurrentBid", string.Empty);
		// The current bidder's name and bid are also listed together in currentBidColorTexts.
		auctionMenu.currentBidColorTexts = new TextMesh[] { auctionMenu.currentBidPlayerName, auctionMenu.currentBidPrice };
		label(page2, "WinnerLabel", "WINNER:");
		auctionMenu.winnerName = label(page2, "Winner", "-");
		auctionMenu.finishButton = button(page2, "AuctionMenu_FinishButton", "FINISH");
		autoClick(auctionMenu.finishButton);
		auctionMenu.closeButton = button(page2, "AuctionMenu_CloseButton", "CLOSE");
		autoClick(auctionMenu.closeButton);
		// The bid panel shows on the human's turn to bid; its timer counts that turn.
		GameObject inputPanel = hidden(page2, "InputPanel");
		auctionMenu.moneyInput = moneyInput(inputPanel);
		button(inputPanel, "AuctionMenu_BidButton", "BID");
		button(inputPanel, "AuctionMenu_DeclinePage2Button", "PASS");
		timer(inputPanel, auctionMenu, 10, "page2TimerFinished");
		auctionMenu.inputPanel = inputPanel;
		auctionMenu.page2 = page2;

		auctionMenu.landNames = new TextMesh[] { name1, name2 };
		auctionMenu.popupImages = new MeshRenderer[] { image1, image2 };
		return auction;
	}

	static GameObject buildTradeMenu(GameObject ui)
	{
		GameObject trade = hidden(ui, "TradeMenu");
		TradeMenuScript tradeMenu = trade.AddComponent<TradeMenuScript>();
		tradeMenu.title = label(trade, "Title", string.Empty);
		label(trade, "GiveLabel", "YOU GIVE");
		tradeMenu.opponentNames = new TextMesh[] { label(trade, "OpponentName", string.Empty) };
		tradeMenu.giveCash = label(trade, "GiveCash", string.Empty);
		tradeMenu.getCash = label(trade, "GetCash", string.Empty);
		tradeMenu.giveValue = label(trade, "GiveValue", string.Empty);
		tradeMenu.getValue = label(trade, "GetValue", string.Empty);
		button(trade, "TradeMenu_ChangeGiveButton", "CHANGE GIVEN CASH");
		button(trade, "TradeMenu_ChangeGetButton", "CHANGE ASKED CASH");

		// Every child of the card panels other than the cards is removed when the menu opens, so
		// a card's title sits on the card itself.
		GameObject left = child(trade, "LeftPanel");
		GameObject right = child(trade, "RightPanel");
		// Each ownable square gets a tappable card on both sides, showing the square's title. For
		// square 5 (Railways), the cards are named TradeMenu_L_5 and TradeMenu_R_5.
		for (int id = 0; id < 40; id++)
		{
			if (!BoardTable.isOwnable(id))
				continue;
			tappable(left, "TradeMenu_L_" + id, BoardTable.squares[id].title);
			tappable(right, "TradeMenu_R_" + id, BoardTable.squares[id].title);
		}
		tradeMenu.leftPanel = left.transform;
		tradeMenu.rightPanel = right.transform;
		// The four marks are hidden templates placed under the trade menu itself, outside the card
		// panels.
		tradeMenu.cardCheckRightPrefab = mark(trade, "CheckMarkRight", "SELECTED");
		tradeMenu.cardCheckLeftPrefab = mark(trade, "CheckMarkLeft", "SELECTED");
		tradeMenu.mortgagedPrefab = mark(trade, "MortgagedMark", "MORTGAGED");
		tradeMenu.housedPrefab = mark(trade, "HousedMark", "HAS HOUSES");

		// The keypad is switched off after creation and gets an OK button. GetComponent reads back
		// the same MoneyInputScript that moneyInput returned.
		GameObject input = moneyInput(trade).gameObject;
		input.SetActive(false);
		button(input, "TradeMenu_MoneyInputOKButton", "OK");
		tradeMenu.moneyInput = input.GetComponent<MoneyInputScript>();
		// The refusal popup starts hidden, with its own OK button.
		tradeMenu.negativeResultPopup = hidden(trade, "NegativeResultPopup");
		label(tradeMenu.negativeResultPopup, "Text", "THE OFFER IS REFUSED");
		button(tradeMenu.negativeResultPopup, "TradeMenu_NegativeReultOKButton", "OK");

		button(trade, "TradeMenu_SubmitButton", "SUBMIT");
		tradeMenu.cancelButton = button(trade, "TradeMenu_CancelButton", "CANCEL");
		tradeMenu.declineButton = button(trade, "TradeMenu_DeclineButton", "DECLINE");
		// Of the trade menu's buttons, only decline clicks itself when nobody acts.
		autoClick(tradeMenu.declineButton);
		return trade;
	}

	/// <summary>
	/// Builds four result rows, each with a number, pawn image, name and net worth. The share
	/// button carries fixed sharing text.
	/// </summary>
	static GameObject buildWinLooseMenu(GameObject ui)
	{
		GameObject end = hidden(ui, "WinLooseMenu");
		WinLooseMenuScript endMenu = end.AddComponent<WinLooseMenuScript>();
		endMenu.title = label(end, "Title", string.Empty);
		endMenu.points = label(end, "Points", string.Empty);
		endMenu.numbers = new TextMesh[4];
		endMenu.pawns = new MeshRenderer[4];
		endMenu.playerNames = new TextMesh[4];
		endMenu.netWorths = new TextMesh[4];
		for (int i = 0; i < 4; i++)
		{
			endMenu.numbers[i] = label(end, "Number" + i, (i + 1).ToString());
			endMenu.pawns[i] = image(end, "Pawn" + i);
			endMenu.playerNames[i] = label(end, "Name" + i, string.Empty);
			endMenu.netWorths[i] = label(end, "NetWorth" + i, string.Empty);
		}
		button(end, "WinLooseMenu_MenuButton", "MENU");
		button(end, "ShareButton", "SHARE").AddComponent<ShareButtonScript>().sharingText = "My board game result";
		return end;
	}

	/// <summary>
	/// Builds seven quick-message buttons, write and send buttons for a custom text, and a cancel
	/// button that clicks itself.
	/// </summary>
	static GameObject buildMessagesMenu(GameObject ui)
	{
		GameObject messages = hidden(ui, "MessagesMenu");
		MessagesMenuScript messagesMenu = messages.AddComponent<MessagesMenuScript>();
		messagesMenu.pawn = image(messages, "Pawn");
		messagesMenu.playerName = label(messages, "PlayerName", string.Empty);
		messagesMenu.customMessage = label(messages, "CustomMessage", string.Empty);
		button(messages, "MessagesMenu_LikeButton", "LIKE");
		button(messages, "MessagesMenu_DislikeButton", "DISLIKE");
		button(messages, "MessagesMenu_DonkeyButton", "DONKEY");
		button(messages, "MessagesMenu_BellButton", "BELL");
		button(messages, "MessagesMenu_HelpButton", "HELP!");
		button(messages, "MessagesMenu_WhyButton", "WHY?");
		button(messages, "MessagesMenu_HahahaButton", "HAHAHA!");
		button(messages, "MessagesMenu_WriteCustomButton", "WRITE");
		button(messages, "MessagesMenu_SendCustomButton", "SEND");
		autoClick(button(messages, "MessagesMenu_CancelButton", "CANCEL"));
		return messages;
	}

	// The keypad MoneyInputScript reads: keys 0-9, dot and delete, and the input field.
	static MoneyInputScript moneyInput(GameObject parent)
	{
		// The keys are named MoneyInput_0Button to MoneyInput_9Button with the digit as their
		// text, and the input field starts at "0".
		GameObject keypad = child(parent, "MoneyInput");
		MoneyInputScript input = keypad.AddComponent<MoneyInputScript>();
		input.inputField = label(keypad, "InputField", "0");
		for (int i = 0; i < 10; i++)
			button(keypad, "MoneyInput_" + i + "Button", i.ToString());
		button(keypad, "MoneyInput_DotButton", ".");
		button(keypad, "MoneyInput_DeleteButton", "DEL");
		return input;
	}

	/// <summary>
	/// Price, rent and mortgage rows are always built. With withHouses set, the block also gets
	/// full-group rent, house price, four house-rent rows and a hotel row, five rent rows in all,
	/// like BoardTable's houseRents. Without it, houseRents is an empty array, and monopolyRent,
	/// housePrice and hotelRent are not set here.
	/// </summary>
	static PriceDetailsScript priceDetails(GameObject parent, string name, bool withHouses)
	{
		GameObject holder = child(parent, name);
		PriceDetailsScript details = holder.AddComponent<PriceDetailsScript>();
		label(holder, "PriceLabel", "PRICE");
		details.price = label(holder, "Price", string.Empty);
		label(holder, "RentLabel", "RENT");
		details.normalRent = label(holder, "Rent", string.Empty);
		label(holder, "MortgageLabel", "MORTGAGE");
		details.mortgageValue = label(holder, "Mortgage", string.Empty);
		details.houseRents = new TextMesh[0];
		if (withHouses)
		{
			label(holder, "MonopolyRentLabel", "FULL GROUP RENT");
			details.monopolyRent = label(holder, "MonopolyRent", string.Empty);
			label(holder, "HousePriceLabel", "HOUSE PRICE");
			details.housePrice = label(holder, "HousePrice", string.Empty);
			details.houseRents = new TextMesh[4];
			for (int i = 0; i < 4; i++)
			{
				// The labels read WITH 1 HOUSE, then WITH 2 HOUSES, and so on up to WITH 4 HOUSES.
				label(holder, "HouseRentLabel" + (i + 1), "WITH " + (i + 1) + (i == 0 ? " HOUSE" : " HOUSES"));
				details.houseRents[i] = label(holder, "HouseRent" + (i + 1), string.Empty);
			}
			label(holder, "HotelRentLabel", "WITH HOTEL");
			details.hotelRent = label(holder, "HotelRent", string.Empty);
		}
		return details;
	}

	/// <summary>
	/// A tappable text item carries the slider settings, and its own TextMesh becomes valueText.
	/// </summary>
	static SliderScript slider(GameObject parent, string name, int min, int max, int step, int defaultValue)
	{
		GameObject item = tappable(parent, name, string.Empty);
		SliderScript slider = item.AddComponent<SliderScript>();
		slider.minValue = min;
		slider.maxValue = max;
		slider.step = step;
		slider.defaultValue = defaultValue;
		slider.valueText = item.GetComponent<TextMesh>();
		return slider;
	}

	/// <summary>
	/// Puts a TimerScript on a new Timer label and sets its limit in seconds and the auction menu
	/// and method name it reports to.
	/// </summary>
	static void timer(GameObject parent, AuctionMenuScript auctionMenu, float seconds, string notifyMethod)
	{
		TimerScript timer = label(parent, "Timer", string.Empty).gameObject.AddComponent<TimerScript>();
		timer.maxTime = seconds;
		timer.notifyObject = auctionMenu;
		timer.notifyMethod = notifyMethod;
	}

	// Online only: the button clicks itself when nobody does, so the turn goes on.
	static void autoClick(GameObject item)
	{
		// Every auto-clicking button gets the same 15-second wait.
		item.AddComponent<WaitAndAutoClickScript>().waitSeconds = 15;
	}

	/// <summary>
	/// Both the panels' cash-change and message texts and the menu's mini info are made this way: a
	/// label with a MiniInfoScript.
	/// </summary>
	static MiniInfoScript miniInfo(GameObject parent, string name)
	{
		return label(parent, name, string.Empty).gameObject.AddComponent<MiniInfoScript>();
	}

	// A template the trade menu copies onto a card.
	static GameObject mark(GameObject parent, string name, string text)
	{
		// Hidden, with a material named after the mark and a fixed text.
		GameObject item = hidden(parent, name);
		item.AddComponent<MeshRenderer>().material = material(name, Color.white);
		item.AddComponent<TextMesh>().text = text;
		return item;
	}

	/// <summary>
	/// The object has no parent and is switched off at once, so nothing added to it or below it
	/// wakes until build activates it.
	/// </summary>
	static GameObject root(string name)
	{
		GameObject item = new GameObject(name);
		item.SetActive(false);
		return item;
	}

	/// <summary>
	/// The child stays active itself, so it shows as soon as its whole parent chain is active.
	/// </summary>
	static GameObject child(GameObject parent, string name)
	{
		GameObject item = new GameObject(name);
		item.transform.SetParent(parent.transform);
		return item;
	}

	/// <summary>
	/// The object is switched off itself, so it stays hidden even after its root is activated.
	/// </summary>
	static GameObject hidden(GameObject parent, string name)
	{
		GameObject item = child(parent, name);
		item.SetActive(false);
		return item;
	}

	/// <summary>
	/// Each label gets its own MeshRenderer next to the TextMesh, with no material set here; button
	/// sets one afterwards.
	/// </summary>
	static TextMesh label(GameObject parent, string name, string text)
	{
		GameObject item = child(parent, name);
		item.AddComponent<MeshRenderer>();
		TextMesh textMesh = item.AddComponent<TextMesh>();
		textMesh.text = text;
		return textMesh;
	}

	/// <summary>
	/// A renderer with its own white material named after the item.
	/// </summary>
	static MeshRenderer image(GameObject parent, string name)
	{
		MeshRenderer meshRenderer = child(parent, name).AddComponent<MeshRenderer>();
		meshRenderer.material = material(name, Color.white);
		return meshRenderer;
	}

	// Anything tapped: a collider, and its text.
	static GameObject tappable(GameObject parent, string name, string text)
	{
		TextMesh textMesh = label(parent, name, text);
		GameObject item = textMesh.gameObject;
		item.AddComponent<BoxCollider>();
		return item;
	}

	/// <summary>
	/// Differs from tappable only by a white material named after the button.
	/// </summary>
	static GameObject button(GameObject parent, string name, string text)
	{
		GameObject item = tappable(parent, name, text);
		item.GetComponent<MeshRenderer>().material = material(name, Color.white);
		return item;
	}

	/// <summary>
	/// Each call makes a new material on the Standard shader. Two items share one only when the
	/// caller passes the same instance, as buildBoard does with a square's image and the pawn loop
	/// does with each colour.
	/// </summary>
	static Material material(string name, Color color)
	{
		Material item = new Material(Shader.Find("Standard"));
		item.name = name;
		item.color = color;
		return item;
	}
}
