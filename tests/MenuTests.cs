/*
 * Drives the menu and game scenes the way a user would: taps by object name, the device back key
 * through EngineHost.back, and game time through Play.wait. It checks that pages open and return
 * home, that buttons lead to the start menu, the lobby or quit, and how the load and pause menus
 * behave. It also covers the camera switch, the share button and the two music tracks. The camera
 * test runs the program twice on one prefs file, so the second run reads what the first one saved.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The main menu, leaving it, the pause menu, the camera switch, the share button and the music.
public class MenuTests
{

	[Fact]
	public void homePageShowsPlayerOpensPagesThatReturnHomeAndBackQuits()
	{
		Sandbox.run(() => {
			Play.start();
			Assert.Contains("HomeMenu/PlayerName: " + GameManager.instance.getHumanName(), Play.screen());
			// Points and colour are set after the menu is shown, and the half second lets it show
			// the new values. Colour index 2 shows as Color.green.
			UserModel.instance.points = 35;
			GameManager.instance.setHumanColorIndex(2);
			Play.wait(0.5f);
			Assert.Contains("HomeMenu/PointsAmount: 35", Play.screen());
			Assert.Equal(Color.green, EngineHost.findActive("PlayerColor").GetComponent<MeshRenderer>().material.color);
			// Each page is closed twice, once with its BackButton and once with the device back
			// key, and each close must bring the home menu back.
			foreach (string page in new[] { "Settings", "Statistics", "Rules" }) {
				Play.click("HomeMenu_" + page + "Button");
				Assert.True(Play.isShown(page + "Menu") && !Play.isShown("HomeMenu"));
				Play.click("BackButton");
				Assert.True(Play.isShown("HomeMenu") && !Play.isShown(page + "Menu"));
				Play.click("HomeMenu_" + page + "Button");
				EngineHost.back();
				Assert.True(Play.isShown("HomeMenu") && !Play.isShown(page + "Menu"));
			}
			// The back key on the home page itself is what asks to quit.
			Assert.False(EngineHost.quitRequested);
			EngineHost.back();
			Assert.True(EngineHost.quitRequested);
		});
	}

	[Fact]
	public void menuButtonsLeaveForTheGameSceneOrQuit()
	{
		Sandbox.run(() => {
			// A saved-game flag is set before start, so the test can check that New Game clears it
			// to 0.
			PlayerPrefs.SetInt("IS_GAME_SAVED", 1);
			Play.start();
			Play.click("NewGameButton");
			Assert.Equal(0, PlayerPrefs.GetInt("IS_GAME_SAVED", 0));
			Play.wait(0.1f);
			Assert.True(Play.isShown("StartMenu") && !Play.isShown("MainMenu"));
			EngineHost.back();
			Play.wait(0.1f);
			Assert.True(Play.isShown("HomeMenu"));
			Play.click("NewOnlineGameButton");
			Play.wait(0.1f);
			Assert.True(GameManager.instance.isOnline && Play.isShown("LobbyMenu"));
			// Called directly to leave the lobby, since the test taps no leave button.
			GameManager.instance.backToMainMenu();
			Play.wait(0.1f);
			Play.click("QuitButton");
			Assert.True(EngineHost.quitRequested);
		});
	}

	[Fact]
	public void loadGameButtonShowsOnlyWithASavedSoloGame()
	{
		Sandbox.run(() => {
			Play.start();
			Assert.False(Play.isShown("LoadGameButton"));
			// The solo game runs for 20 seconds. Then the back key opens the pause menu, and its
			// Menu button returns home, where a Load Game button must now be active.
			Play.soloGameFromMenu();
			Play.wait(20f);
			EngineHost.back();
			Play.click("MenuButton");
			Play.wait(0.1f);
			Play.click("LoadGameButton");
			Play.wait(0.1f);
			Assert.True(Play.isShown("LoadSavedGameMenu"));
		});
	}

	[Fact]
	public void pauseMenuResumesShowsRulesAndLeaves()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			EngineHost.back();
			// The back key in a running game both opens the pause menu and pauses TimerUtil.
			Assert.True(Play.isShown("PauseMenu") && TimerUtil.paused);
			Play.click("RulesButton");
			Assert.Contains("RulesMenu/Text: ", Play.screen());
			Play.click("RulesMenuBackButton");
			Assert.False(Play.isShown("RulesMenu"));
			Play.click("PauseMenu_ResumeButton");
			Assert.False(Play.isShown("PauseMenu") || TimerUtil.paused);
			Play.click("PauseButton");
			// While the pause menu is open, the back key closes it instead of leaving the game.
			EngineHost.back();
			Assert.False(Play.isShown("PauseMenu"));
			Play.click("PauseButton");
			Play.click("NewGameButton");
			Play.wait(0.1f);
			Assert.True(Play.isShown("StartMenu") && !Play.isShown("PauseMenu"));
			Play.click("StartMenu_StartButton");
			Play.wait(3.5f);
			Play.click("QueueMenu_OKButton");
			Play.click("PauseButton");
			Play.click("MenuButton");
			Play.wait(0.1f);
			Assert.True(Play.isShown("HomeMenu"));
		});
	}

	[Fact]
	public void cameraButtonCyclesTheCamerasAndTheChoiceIsKeptInANewRun()
	{
		// Both runs share this prefs file, so the camera chosen in the first run is the one the
		// second run starts with.
		string prefs = Sandbox.newPrefsFile();
		Sandbox.run(() => {
			Play.newSoloGame();
			Play.click("SwitchCameraButton");
			Assert.True(EngineHost.findActive("Top Camera").GetComponent<Camera>().enabled);
			Assert.False(EngineHost.findActive("Main Camera").GetComponent<Camera>().enabled);
		}, prefs);
		Sandbox.run(() => {
			Play.newSoloGame();
			Assert.True(EngineHost.findActive("Top Camera").GetComponent<Camera>().enabled);
			Play.click("SwitchCameraButton");
			Assert.True(EngineHost.findActive("Main Camera").GetComponent<Camera>().enabled);
			Assert.False(EngineHost.findActive("Top Camera").GetComponent<Camera>().enabled);
		}, prefs);
	}

	[Fact]
	public void shareButtonHidesItselfWhileSharingTheScreenshot()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			// Declaring the human bankrupt ends the game at once and brings up the game-over menu,
			// where the share button is.
			PawnController.getPlayer(PawnController.humanId).getModel().declareBankrupt();
			Play.wait(0.1f);
			Assert.Contains("WinLooseMenu/Title: GAME OVER", Play.screen());
			// Sharing writes to the console, so its output is captured here. The original writer
			// is put back in finally, so a failed assert does not leave Console.Out redirected.
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try {
				Play.click("ShareButton");
				Assert.False(Play.isShown("ShareButton"));
				Play.wait(0.2f);
			} finally {
				Console.SetOut(console);
			}
			Assert.Contains("share to Facebook", output.ToString());
			Assert.Contains("WinLooseMenu/Title: GAME OVER", output.ToString());
			// The captured screen names no ShareButton, so the button was hidden when the shot was
			// taken. It comes back after 2 seconds.
			Assert.DoesNotContain("ShareButton", output.ToString());
			Play.wait(2f);
			Assert.True(Play.isShown("ShareButton"));
		});
	}

	[Fact]
	public void menuMusicPausesInAGameAndGameMusicPlaysWhilePaused()
	{
		Sandbox.run(() => {
			Play.start();
			AudioSource menuMusic = EngineHost.findActive("Music").GetComponent<AudioSource>();
			Assert.True(menuMusic.isPlaying);
			Play.click("NewGameButton");
			Play.wait(0.5f);
			Play.click("StartMenu_StartButton");
			Play.wait(0.1f);
			AudioSource gameMusic = EngineHost.findActive("GameMusic").GetComponent<AudioSource>();
			// During the seat-order queue the game music is not yet playing.
			Assert.False(gameMusic.isPlaying);
			Play.wait(3.4f);
			Play.click("QueueMenu_OKButton");
			Play.wait(1f);
			Assert.False(menuMusic.isPlaying);
			Assert.False(gameMusic.isPlaying);
			Play.click("PauseButton");
			Play.wait(1.1f);
			// The game music plays only while paused, and it starts within 1.1 seconds of the
			// pause.
			Assert.True(gameMusic.isPlaying);
			Play.click("PauseMenu_ResumeButton");
			Play.wait(1.1f);
			Assert.False(gameMusic.isPlaying);
			Play.click("PauseButton");
			Play.click("MenuButton");
			Play.wait(0.1f);
			Assert.True(menuMusic.isPlaying);
		});
	}
}
