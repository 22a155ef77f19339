/*
 * Runs the end-of-game screen. On enable it clears the save, records the win or loss, ranks the
 * players, awards the human points by rank and reveals the standings row by row. The static isWin
 * must be set through setup before the panel is enabled. The ranking is computed before givePoints
 * and showItems because both read it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class WinLooseMenuScript : MonoBehaviour {

	public TextMesh title;
	public TextMesh points;

	public TextMesh[] numbers;
	public MeshRenderer[] pawns;
	public TextMesh[] playerNames;
	public TextMesh[] netWorths;
	int[] ordering;
	Material defaultMaterial;
	Color defaultColor;
	Color defaultTextColor;


	void Awake () {
		// Slot 0's material and colors serve as the defaults that prepareItems restores on every
		// slot.
		defaultMaterial = pawns[0].material;
		defaultColor = numbers[0].color;
		defaultTextColor = netWorths[0].color;
	}
	static bool isWin = false;
	public static void setup(bool isWinParam){
		isWin = isWinParam;
	}

	void OnEnable () {
		MenuController<GameMenuController>.instance.popups.messagesPage.SetActive(false);
		GameStateSaver.instance.removeSavedGame();

		if(isWin && !RateUsUtil.isRatingDone()){
			RateUsUtil.showDialog();
		}

		if(isWin){
			SoundEffects.playSound(SoundEffects.instance.win);
			title.text = TranslatorUtil.translate("YOU WON");
			if(GameManager.instance.isOnline){
				ScoreSystem.instance.increment(ScoreSystem.IntegerMemoryKeys.WonOnlineGames, 1);
				NativeController.trackEvent("win_online");
			}else{
				ScoreSystem.instance.increment(ScoreSystem.IntegerMemoryKeys.WonSoloGames, 1);
				NativeController.trackEvent("win_solo");
			}
		}else{
			SoundEffects.playSound(SoundEffects.instance.loose);
			title.text = TranslatorUtil.translate("GAME OVER");
			if(GameManager.instance.isOnline){
				NativeController.trackEvent("loose_online");
			}else{
				NativeController.trackEvent("loose_solo");
			}
			// On a loss, an RPC tells the other clients that the human's turn is finished.
			OnlineController.photonViewInstance.RPC("turnFinished", PhotonTargets.Others, PawnController.humanId);
		}
		// The game clock is stopped so it no longer ticks behind the result screen.
		TimeController.instance.isTicking = false;
		TimeController.instance.enabled = false;
		prepareOrdering();
		givePoints();
		prepareItems();
		StartCoroutine("showItems");
	}
	
	void Update () {
		switch (InputManager.clickedButton) {
		// The menu button deletes the save once more before returning to the main menu.
		case "WinLooseMenu_MenuButton":
			InputManager.clickedButton = null;
			GameStateSaver.instance.removeSavedGame();
			GameManager.instance.backToMainMenu();
			break;
		}
	}

	void prepareOrdering(){
		// Any player count other than 3 or 4 is treated as 2.
		if(GameManager.instance.numberOfPlayers == 4){
			ordering = new int[]{0,1,2,3};
		}else if(GameManager.instance.numberOfPlayers == 3){
			ordering = new int[]{0,1,2};
		}else{
			ordering = new int[]{0,1};
		}

		// Exchange sort: for each pair, slot i's player swaps with slot j's when it ranks higher,
		// leaving the best at index 0. Solvent players outrank bankrupt ones. Solvent players
		// compare by net worth, and bankrupt ones by bankruptedAt, with the later bankruptcy
		// ranking higher. For example, with worths 100 and 200, at i=1, j=0 the 200 player swaps
		// forward, giving {1,0}.
		for (int i = 0; i < GameManager.instance.numberOfPlayers ; i++) {
			for (int j = 0; j < GameManager.instance.numberOfPlayers; j++) {
				bool isMore;
				if(PawnController.getPlayer(ordering[i]).getModel().getIsBankrupt() && PawnController.getPlayer(ordering[j]).getModel().getIsBankrupt()){
					if(PawnController.getPlayer(ordering[i]).getModel().getBankruptedAt() > PawnController.getPlayer(ordering[j]).getModel().getBankruptedAt()){
						isMore = true;	// i > j
					}else{
						isMore = false;	// i < j
					}
				}else if(!PawnController.getPlayer(ordering[i]).getModel().getIsBankrupt() && !PawnController.getPlayer(ordering[j]).getModel().getIsBankrupt()){
					if(PawnController.getPlayer(ordering[i]).getModel().getNetWorth() > PawnController.getPlayer(ordering[j]).getModel().getNetWorth()){
						isMore = true;	// i > j
					}else{
						isMore = false;	// i < j
					}
				}else if(!PawnController.getPlayer(ordering[i]).getModel().getIsBankrupt() && PawnController.getPlayer(ordering[j]).getModel().getIsBankrupt()){
					isMore = true;	// i > j
				}else{
					isMore = false; // i < j
				}

				if(isMore){
					int swap = ordering[i];
					ordering[i] = ordering[j];
					ordering[j] = swap;
				}else if(PawnController.getPlayer(ordering[i]).getModel().getNetWorth() < PawnController.getPlayer(ordering[j]).getModel().getNetWorth()){
					
				}
			}
		}

		for (int i = 0; i < ordering.Length ; i++) {
			Debug.Log(ordering[i]);
		}
	}

	void givePoints(){
		int index = 0;
		foreach(int ordIndex in ordering){
			// index is the human's rank, 0 for first place, and is passed to
			// applyGameFinishPoints. A positive award shows green with a plus sign; zero or less
			// shows red.
			if(ordIndex == PawnController.humanId){
				int givenPoints = UserModel.instance.applyGameFinishPoints(index);
				if(givenPoints > 0){
					points.text = "POINTS +" + givenPoints;
					points.color = Color.green;
				}else{
					points.text = "POINTS " + givenPoints;
					points.color = Color.red;
				}
			}
			index ++;
		}
	}

	void prepareItems(){
		// All four slots are reset, so each array needs at least four entries. Slots past
		// numberOfPlayers are hidden.
		for (int i = 0; i < 4; i++) {
			numbers[i].color = defaultColor;
			numbers[i].GetComponent<MeshRenderer>().enabled = false;
			pawns[i].material = defaultMaterial;
			netWorths[i].text = string.Empty;
			playerNames[i].text = string.Empty;
			if(i >= GameManager.instance.numberOfPlayers){
				numbers[i].gameObject.SetActive(false);
				pawns[i].gameObject.SetActive(false);
				netWorths[i].gameObject.SetActive(false);
				playerNames[i].gameObject.SetActive(false);
			}else{
				numbers[i].gameObject.SetActive(true);
				pawns[i].gameObject.SetActive(true);
				netWorths[i].gameObject.SetActive(true);
				playerNames[i].gameObject.SetActive(true);
			}
		}
	}

	IEnumerator showItems(){
		// Rows are revealed from last place up, so first place appears last. Each row takes 0.7 s,
		// for example 2.8 s for four players.
		for (int i = GameManager.instance.numberOfPlayers-1; i >= 0; i--) {
			int playerId = ordering[i];
			yield return new WaitForSeconds(0.35f);
			numbers[i].color = PawnController.instance.colors[playerId];
			numbers[i].GetComponent<MeshRenderer>().enabled = true;
			pawns[i].material = PawnController.instance.materials[playerId];
			playerNames[i].text = PawnController.getPlayer(playerId).getModel().playerName;
			playerNames[i].color = defaultTextColor;
			if(PawnController.getPlayer(playerId).getModel().getIsBankrupt()){
				netWorths[i].text = TranslatorUtil.translate("Bankrupt");
				netWorths[i].color = Color.red;
			}else{
				netWorths[i].text = TranslatorUtil.translate("Net Worth") + ": " + StringFormatter.formatMoney(PawnController.getPlayer(playerId).getModel().getNetWorth());
				netWorths[i].color = defaultTextColor;
			}
			SoundEffects.playSound(SoundEffects.instance.showPawnInOrder);
			yield return new WaitForSeconds(0.35f);
		}
		// After the reveal, the save is cleared again and online games disconnect from Photon.
		GameStateSaver.instance.removeSavedGame();
		if(GameManager.instance.isOnline){
			PhotonNetwork.Disconnect();
		}
	}
}
