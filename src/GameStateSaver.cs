/*
 * Persists an offline game to PlayerPrefs and rebuilds it at startup: the current turn owner, each
 * pawn's board position, the human's colour choice and the seat shuffle. Each land writes its own
 * state under keys built from this class's LandMemoryKeys. Every writer returns early when
 * GameManager reports an online game, and isGameSaved then reports false, so an online match never
 * writes or resumes local state. Keys are an enum name followed by an index, for example
 * PLAYER_CASH2 for player 2. The IS_GAME_SAVED flag is raised by saveCurrentPlayerId, and
 * removeSavedGame clears it together with the other keys.
 */
using UnityEngine;

public class GameStateSaver {
// Game state memory keys
    public enum GameMemoryKeys
    {
            IS_GAME_SAVED, CURRENT_PLAYER_ID
    }

    // Land state memory keys
    public enum LandMemoryKeys {
            LAND_OWNER_ID, LAND_IS_MORTGAGED, LAND_HOUSE_COUNT
    }

    // Player state memory keys
    public enum PlayerMemoryKeys {
            PLAYER_POSITION, PLAYER_CASH, PLAYER_OWNED_VALUE, PLAYER_IS_BANKRUPT, 
            PLAYER_BANKRUPTED_AT, PLAYER_IS_IN_JAIL
    }

    /// <summary>
    /// Backing field for the single instance, created on first use.
    /// </summary>
    private static GameStateSaver _instance;

    /// <summary>
    /// Creates the instance on first access; every later call returns that same object.
    /// </summary>
    public static GameStateSaver instance {
        get {
            if (_instance == null) {
                _instance = new GameStateSaver ();
            } 
            return _instance;
        }
    }

    /**
     * Flag for "load last game" button of main menu and loading last game 
     * during game initializing
     */
    public bool isGameSaved() {
        // An online game hides any local save, so the main menu cannot offer to resume it.
        Debug.Log ("GameManager.instance.isOnline " + GameManager.instance.isOnline);
        if (GameManager.instance.isOnline) return false;
        return PlayerPrefs.GetInt (GameMemoryKeys.IS_GAME_SAVED.ToString (), 0) != 0;
    }

    /**
     * Remove all game info from Prefs
     */
    public void removeSavedGame() {
        // Player keys are deleted for indices 0 to 3, whatever the current player count. Land keys
        // are deleted through LandsController, and that step is skipped when no LandsController
        // exists.
        if (GameManager.instance.isOnline) return;

        PlayerPrefs.DeleteKey(GameMemoryKeys.IS_GAME_SAVED.ToString());
        PlayerPrefs.DeleteKey(GameMemoryKeys.CURRENT_PLAYER_ID.ToString());

        PlayerPrefs.DeleteKey("player_turn_is_done");

        if (LandsController.instance != null)
            LandsController.instance.deleteMemory();

        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.DeleteKey(PlayerMemoryKeys.PLAYER_POSITION.ToString() + i);
            PlayerPrefs.DeleteKey(PlayerMemoryKeys.PLAYER_CASH.ToString() + i);
            PlayerPrefs.DeleteKey(PlayerMemoryKeys.PLAYER_OWNED_VALUE.ToString() + i);
            PlayerPrefs.DeleteKey(PlayerMemoryKeys.PLAYER_IS_BANKRUPT.ToString() + i);
            PlayerPrefs.DeleteKey(PlayerMemoryKeys.PLAYER_BANKRUPTED_AT.ToString() + i);
            PlayerPrefs.DeleteKey(PlayerMemoryKeys.PLAYER_IS_IN_JAIL.ToString() + i);
        } 
    }

    /// <summary>
    /// Writing the turn owner is what marks a game as saved, because this method also sets
    /// IS_GAME_SAVED to 1.
    /// </summary>
    public void saveCurrentPlayerId(int id) {
        if (GameManager.instance.isOnline) return;

        PlayerPrefs.SetInt(GameMemoryKeys.CURRENT_PLAYER_ID.ToString(), id);
        PlayerPrefs.SetInt(GameMemoryKeys.IS_GAME_SAVED.ToString(), 1);
    }

    /// <summary>
    /// Returns 0 when nothing was saved. Unlike the setters, it reads even in an online game.
    /// </summary>
    public int getCurrentPlayerId() {        
        return PlayerPrefs.GetInt(GameMemoryKeys.CURRENT_PLAYER_ID.ToString(), 0);
    }

    public void savePlayerPosition(int id, int position) {
        if (GameManager.instance.isOnline) return;

        PlayerPrefs.SetInt(PlayerMemoryKeys.PLAYER_POSITION.ToString() + id, position);
    }

    /// <summary>
    /// Works in two passes. The first creates a human or robot model on each pawn, so the second
    /// pass can set names and load saved state through getModel. The robot counter k skips the
    /// human seat: with three players and the human in seat 1, seat 0 takes robot entry 0 and seat
    /// 2 takes robot entry 1.
    /// </summary>
    public void loadPlayers() {
        if (GameManager.instance.isOnline) return;

        Debug.Log(GameManager.instance.numberOfPlayers);
        for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
            if (i == PawnController.humanId) {
                PawnController.instance.pawns[i].prepare("human", i);
            } else {
                PawnController.instance.pawns[i].prepare("robot", i);
            }
        }

        int k = 0;
        for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {            
            if (i == PawnController.humanId) {
                PawnController.instance.pawns[i].getModel().playerName = GameManager.instance.getHumanName();
            }
            else {
                PawnController.instance.pawns[i].getModel().playerName = GameManager.instance.getRobotName(k);
                PawnController.instance.pawns[i].getModel().hardness = GameManager.instance.getRobotHardness(k);
                Debug.Log(PawnController.instance.pawns[i].getModel().playerName + " - " + PawnController.instance.pawns[i].getModel().hardness);
                k++;
            }

            // Each model reads its own saved fields after its name and hardness are set.
            PawnController.instance.pawns[i].getModel().load();
        }
    }

    /// <summary>
    /// Rebuilds the seat order of the saved game. Pawns, colours, materials and owner marks are
    /// rearranged in step, and PawnController.humanId keeps pointing at the human's pawn
    /// throughout.
    /// </summary>
    public void loadShuffle() {
        if (GameManager.instance.isOnline) return;

        Debug.Log("color index select loaded: " + getHumanColorIndex());

        int colorSelectedIndex = getHumanColorIndex ();
        // A colour index past the last seat is copied, not swapped, into seat 0, and the human
        // takes seat 0. With two players and colour index 3, seat 0 receives seat 3's pawn,
        // colour, material and mark.
        if (colorSelectedIndex >= GameManager.instance.numberOfPlayers) {
            PawnController.instance.pawns[0] = PawnController.instance.pawns[colorSelectedIndex];
            PawnController.instance.colors[0] = PawnController.instance.colors[colorSelectedIndex];
            PawnController.instance.materials[0] = PawnController.instance.materials[colorSelectedIndex];
            LandsController.instance.ownerMarks[0] = LandsController.instance.ownerMarks[colorSelectedIndex];

            PawnController.humanId = 0;
        } else {
            PawnController.humanId = colorSelectedIndex;
        }

        // loading raplcing from memory

        for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
            // storing temp variables
            PawnScript tempPawn = PawnController.instance.pawns[i];
            Color tempColor = PawnController.instance.colors[i];
            Material tempMaterial = PawnController.instance.materials[i];
            GameObject tempMark = LandsController.instance.ownerMarks[i];

            // Seats are swapped in ascending order. An unsaved index maps to the seat itself, so
            // that step changes nothing.
            int swapIndex = instance.getPlayerShuffleIndex(i);

            // If either side of the swap is the human's seat, humanId moves to the other side so
            // it still names the human's pawn.
            if (i == PawnController.humanId) {
                PawnController.humanId = swapIndex;
            } else if (swapIndex == PawnController.humanId) {
                PawnController.humanId = i;                
            }
            // replacing
            PawnController.instance.pawns[i] = PawnController.instance.pawns[swapIndex];
            PawnController.instance.pawns[swapIndex] = tempPawn;

            PawnController.instance.colors[i] = PawnController.instance.colors[swapIndex];
            PawnController.instance.colors[swapIndex] = tempColor;

            PawnController.instance.materials[i] = PawnController.instance.materials[swapIndex];
            PawnController.instance.materials[swapIndex] = tempMaterial;

            LandsController.instance.ownerMarks[i] = LandsController.instance.ownerMarks[swapIndex];
            LandsController.instance.ownerMarks[swapIndex] = tempMark;            
        }
    }

    public void setPlayerShuffleIndex(int id, int position) {
        if (GameManager.instance.isOnline) return;

        // Stores under a key built from the seat number; getPlayerShuffleIndex reads it back.
        PlayerPrefs.SetInt("saved_" + id + "_shuffeIndex", position);        
    }

    private int getPlayerShuffleIndex(int id) {
        // -1 marks a missing key and is turned into the seat's own index.
        int result = PlayerPrefs.GetInt("saved_" + id + "_shuffeIndex", -1);     
        return (result == -1) ? id : result;
    }

    public void setHumanColorIndex(int index) {
        if (GameManager.instance.isOnline) return;

        PlayerPrefs.SetInt("saved_human_colorIndex", index);        
    }

    public int getHumanColorIndex() {
        // Falls back to the colour index GameManager currently holds when none was saved.
        return PlayerPrefs.GetInt("saved_human_colorIndex", GameManager.instance.getHumanColorIndex());        
    }
}
