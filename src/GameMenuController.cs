/*
 * Acts as the game scene's menu hub. It opens the first popup for the game mode at start and turns
 * clicks read from InputManager.clickedButton into popups, panels and game actions. Land clicks go
 * to the land info, build or mortgage popup, depending on which bottom panel is showing.
 * showPositionPanel keeps the three position panels mutually exclusive, and isPopupActive gates
 * land clicks and the back key. Other scripts reach it through
 * MenuController<GameMenuController>.instance, which Awake sets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenuController : MenuController<GameMenuController>
{
    /// <summary>
    /// Scene references to every popup root; scripts open and close popups by toggling these
    /// objects.
    /// </summary>
    public Popups popups;
    public Panels positionPanels;
    public MiniInfoScript miniInfo;
    public GameObject rollButton, endTurnButton, bankruptButton;
    public GameObject[] playerActionButtons;
    public UIDicesScript uiDices;
    public GameObject pauseButtons;

    /// <summary>
    /// Serializable so the panel and popup references can be assigned in the Unity inspector.
    /// </summary>
    [System.Serializable]
    public struct Panels
    {
        public GameObject mainButtonsPanel;
        public GameObject mortgagePanel;
        public GameObject buildPanel;
    }

    [System.Serializable]
    public struct Popups
    {
        public GameObject gameUI;
        public GameObject startMenu;
        public GameObject queueMenu;
        public GameObject pauseMenu;
        public GameObject loadSavedGameMenu;
        public GameObject lobbyMenu;
        public GameObject buyMenu;
        public GameObject auctionMenu;
        public GameObject tradeMenu;
        public GameObject tradeInfoMenu;
        public GameObject landInfoMenu;
        public GameObject mortgageMenu;
        public GameObject buildMenu;
        public GameObject infoMenu;
        public GameObject jailMenu;
        public GameObject bankruptMenu;
        public GameObject winLooseMenu;
        public GameObject playerBankruptPromtMenu;
        public GameObject rulesMenu;
        public GameObject loadingPage;
		public GameObject messagesPage;
    }

    /// <summary>
    /// Unity calls this Awake instead of the base one, so base.Awake must run first to set the
    /// shared instance. The opening popup depends on the mode: the lobby when online, the
    /// saved-game prompt offline when a save exists, and the start menu otherwise. Player action
    /// buttons and panels are hidden in every case.
    /// </summary>
    void Awake()
    {
        base.Awake();

        if (GameManager.instance.isOnline)
        {
            popups.lobbyMenu.SetActive(true);
            hidePlayerActionButtons();
        }
        else
        {
            if (GameStateSaver.instance.isGameSaved())
            {
                popups.loadSavedGameMenu.SetActive(true);
                hidePlayerActionButtons();
            }
            else
            {
                popups.startMenu.SetActive(true);
                hidePlayerActionButtons();
            }
        }
    }

    void Update()
    {
        // A scene load requested through loadScene is carried out here, with the game UI and pause
        // menu replaced by the loading page. The flag is then cleared and this frame's input is
        // skipped.
        if (isLoadingScene)
        {
            popups.gameUI.SetActive(false);
            popups.pauseMenu.SetActive(false);
            popups.loadingPage.SetActive(true);
            lateOpenScene();
            isLoadingScene = false;
            return;
        }

        backButtonHandler();

        // Needed because a null click falls to the default case, where StartsWith would throw
        // NullReferenceException.
        if (InputManager.clickedButton == null)
            return;

        switch (InputManager.clickedButton)
        { 
            case "PauseButton":
                if (popups.pauseMenu.activeSelf)
                {
                    SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                    popups.pauseMenu.SetActive(false);
                }
                else
                {
                    SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                    popups.pauseMenu.SetActive(true);
                }
                break;
            // Only opens the confirmation prompt; the bankruptcy itself is not declared here.
            case "BankruptButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                popups.playerBankruptPromtMenu.SetActive(true);
                break;
            // Build and mortgage modes swap the bottom panel and hide the player action buttons,
            // which changes how clickOnLandEvent treats land clicks. The matching finish buttons
            // restore the main panel and the buttons.
            case "BuildButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                showPositionPanel(positionPanels.buildPanel);
                hidePlayerActionButtonsOnly();
                break;
            case "BuildFinishButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                showPositionPanel(positionPanels.mainButtonsPanel);
                showPlayerActionButtonsOnly();
                break;
            case "MortgageButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                showPositionPanel(positionPanels.mortgagePanel);
                hidePlayerActionButtonsOnly();
                break;
            case "MortgageFinishButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                showPositionPanel(positionPanels.mainButtonsPanel);
                showPlayerActionButtonsOnly();
                break;
            case "RulesButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                // Offline the timer is paused while the rules are open, and the back button
                // releases it.
                if (!GameManager.instance.isOnline)
                    TimerUtil.pause();
                popups.rulesMenu.SetActive(true);
                break;
            case "RulesMenuBackButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                TimerUtil.release();
                popups.rulesMenu.SetActive(false);
                break;
            case "QuitButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                GameManager.instance.quit();
                break;
            case "MenuButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                GameManager.instance.backToMainMenu();
                break;
            case "NewGameButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                if (GameManager.instance.isOnline)
                    GameManager.instance.newOnlineGame();
                else
                    GameManager.instance.newSoloGame();
                break;
            default:
                // Trade and message buttons carry the target player's seat after the prefix, so
                // TradeButton2 opens a trade with seat 2. The suffix must be a plain integer, or
                // int.Parse throws.
                if (InputManager.clickedButton.StartsWith("TradeButton"))
                {
                    string charId = InputManager.clickedButton.Replace("TradeButton", string.Empty);
                    int idTo = int.Parse(charId);
                    SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                    TradeMenuScript.setupClean(idTo);
                    popups.tradeMenu.SetActive(true);
                }
				if (InputManager.clickedButton.StartsWith("MessageButton"))
				{
					string charId = InputManager.clickedButton.Replace("MessageButton", string.Empty);
					int idTo = int.Parse(charId);
					SoundEffects.playSound(SoundEffects.instance.buttonClick2);
					MessagesMenuScript.setup(idTo);
					popups.messagesPage.SetActive(true);
				}
                break;
        }
    }

    /// <summary>
    /// Reacts to a click on a board land only when no popup is open and it is the local human's
    /// turn. The main panel opens land info, the build panel the build popup, and the mortgage
    /// panel the mortgage popup.
    /// </summary>
    public void clickOnLandEvent(int landId)
    {
        if (isPopupActive() || PawnController.getCurrentPlayerIndex() != PawnController.humanId)
            return;

        if (positionPanels.mainButtonsPanel.activeSelf)
        {
            SoundEffects.playSound(SoundEffects.instance.buttonClick);

            LandInfoMenu.setup(landId);
            popups.landInfoMenu.SetActive(true);
        }
        else if (positionPanels.buildPanel.activeSelf)
        {
            // Building needs a land the human owns, of the Land type, not mortgaged, and in a
            // group for which isUnmortgagedMonopoly holds. Any failed check plays the fail sound.
            if (LandsController.instance.landObjects[landId].ownerId != PawnController.humanId || LandsController.instance.landObjects[landId].type != LandScript.LandType.Land || LandsController.instance.landObjects[landId].isMortgaged == true || LandsController.isUnmortgagedMonopoly(LandsController.instance.landObjects[landId]) == false)
                SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
            else
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClick);

                BuildMenuScript.setup(landId);
                popups.buildMenu.SetActive(true);
            }
        }
        else if (positionPanels.mortgagePanel.activeSelf)
        {
            // Mortgaging is refused while any land in the group has houses. A group of three with
            // counts 0, 2 and 0 totals 2, so none of them can be mortgaged. Other land types skip
            // the count.
            int houseCount = 0;
            if (LandsController.instance.landObjects[landId].type == LandScript.LandType.Land)
                foreach (LandScript land in LandsController.getLandsByGroup(LandsController.instance.landObjects[landId].group))
                    houseCount += land.houseCount;

            if (LandsController.instance.landObjects[landId].ownerId != PawnController.humanId || houseCount > 0)
                SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
            else
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClick);

                MortgageMenuScript.setup(landId);
                popups.mortgageMenu.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Escape closes an open pause menu, leaves to the menu scene from the start menu, and opens
    /// the pause menu when nothing else is open. Behind any other popup it plays the fail sound.
    /// </summary>
    protected override void backButtonPressed()
    {
        if (popups.pauseMenu.activeSelf)
        {
            SoundEffects.playSound(SoundEffects.instance.buttonClick2);

            popups.pauseMenu.SetActive(false);
        }
        else if (popups.startMenu.activeSelf)
        {
            // Loads directly rather than through loadScene, so no loading page is shown.
            SceneManager.LoadScene("menu");
        }
        else if (!isPopupActive())
        {
            SoundEffects.playSound(SoundEffects.instance.buttonClick2);

            popups.pauseMenu.SetActive(true);
        }
        else
            SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
    }

    /// <summary>
    /// Shows the action buttons and switches the bottom area to the main panel.
    /// </summary>
    public void showPlayerActionButtons()
    {
        showPlayerActionButtonsOnly();
        showPositionPanel(positionPanels.mainButtonsPanel);
    }

    public void hidePlayerActionButtons()
    {
        hidePlayerActionButtonsOnly();
        hidePositionPanels();
    }

    /// <summary>
    /// Trade buttons for bankrupt players, and for seats 2 and 3 that do not exist in smaller
    /// games, stay hidden.
    /// </summary>
    public void showPlayerActionButtonsOnly()
    {
        for (int i = 0; i < playerActionButtons.Length; i++)
        {
            // Buttons are recognised by GameObject name; any button not named TradeButton0 to
            // TradeButton3 is always shown.
            if (playerActionButtons[i].gameObject.name == "TradeButton0")
            {
                if (PawnController.getPlayer(0).getModel().getIsBankrupt() == false)
                    playerActionButtons[i].SetActive(true);
            }
            else if (playerActionButtons[i].gameObject.name == "TradeButton1")
            {
                if (PawnController.getPlayer(1).getModel().getIsBankrupt() == false)
                    playerActionButtons[i].SetActive(true);
            }
            else if (playerActionButtons[i].gameObject.name == "TradeButton2")
            {
                if (GameManager.instance.numberOfPlayers > 2 && PawnController.getPlayer(2).getModel().getIsBankrupt() == false)
                    playerActionButtons[i].SetActive(true);
            }
            else if (playerActionButtons[i].gameObject.name == "TradeButton3")
            {
                if (GameManager.instance.numberOfPlayers > 3 && PawnController.getPlayer(3).getModel().getIsBankrupt() == false)
                    playerActionButtons[i].SetActive(true);
            }
            else
                playerActionButtons[i].SetActive(true);
        }
    }

    /// <summary>
    /// Hides every action button, trade buttons included, without touching the position panels.
    /// </summary>
    public void hidePlayerActionButtonsOnly()
    {
        for (int i = 0; i < playerActionButtons.Length; i++)
        {
            playerActionButtons[i].SetActive(false);
        }
    }

    /// <summary>
    /// Clears all three panels first, so only the requested one is active.
    /// </summary>
    private void showPositionPanel(GameObject panel)
    {
        hidePositionPanels();
        panel.SetActive(true);
    }

    private void hidePositionPanels()
    {
        positionPanels.mainButtonsPanel.SetActive(false);
        positionPanels.buildPanel.SetActive(false);
        positionPanels.mortgagePanel.SetActive(false);
    }

    /// <summary>
    /// Any open popup blocks land clicks and the back button's pause toggle. The loading page and
    /// the lobby are not covered, so a new popup must be added here to block input.
    /// </summary>
    public bool isPopupActive()
    {
        if (popups.startMenu.activeSelf)
            return true;

        if (popups.queueMenu.activeSelf)
            return true;

        if (popups.pauseMenu.activeSelf)
            return true;

        if (popups.loadSavedGameMenu.activeSelf)
            return true;

        if (popups.buyMenu.activeSelf)
            return true;

        if (popups.auctionMenu.activeSelf)
            return true;

        if (popups.tradeMenu.activeSelf)
            return true;

        if (popups.tradeInfoMenu.activeSelf)
            return true;

        if (popups.landInfoMenu.activeSelf)
            return true;

        if (popups.infoMenu.activeSelf)
            return true;

        if (popups.buildMenu.activeSelf)
            return true;

        if (popups.mortgageMenu.activeSelf)
            return true;

        if (popups.jailMenu.activeSelf)
            return true;

        if (popups.bankruptMenu.activeSelf)
            return true;

        if (popups.winLooseMenu.activeSelf)
            return true;

        if (popups.rulesMenu.activeSelf)
            return true;

		if (popups.messagesPage.activeSelf)
			return true;

        return false;
    }

    /// <summary>
    /// Static entry point that does nothing when the scene has no instance or no miniInfo assigned.
    /// </summary>
    public static void showMiniInfo(string text) {
        if (MenuController<GameMenuController>.instance != null && MenuController<GameMenuController>.instance.miniInfo != null) {
            MenuController<GameMenuController>.instance.miniInfo.showInfo(text);
        }
    }
}
