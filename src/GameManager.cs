/*
 * Process-wide settings holder, created lazily on first access, that configures a game before
 * play. setupSavedSettings loads options from PlayerPrefs, shuffle randomises seat order and
 * records it, and setupPlayers then prepares each pawn as human, online or robot with a name,
 * hardness and starting cash. It also provides scene changes and the local human's persisted name
 * and colour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// Holds game settings etc.. Executes game wide operations
public class GameManager
{
    public bool isOnline;

    public int numberOfPlayers = 4;
    public int player1Hardness = 1;
    public int player2Hardness = 1;
    public int player3Hardness = 1;

    public int initialCash = 15000;
    public bool rentInJail = true;
    
    public const int bonusOnPassingStart = 2000;
    
    private string humanName = null;

    private static GameManager _instance;

    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameManager();
                // The frame-rate cap is set once, when the singleton is first created.
                Application.targetFrameRate = 30;
            }
            return _instance;
        }
    }

    public void setupPlayers()
    {
        for (int index = 0; index < GameManager.instance.numberOfPlayers; index++)
        {
            if (index == PawnController.humanId)
            {
                PawnController.instance.pawns[index].prepare("human", index);
            }
            else
            {
                if (GameManager.instance.isOnline)
                {
                    PawnController.instance.pawns[index].prepare("online", index);
                }
                else
                {
                    PawnController.instance.pawns[index].prepare("robot", index);
                }
            }
        }
        
        // robotIndex counts only non-human seats. With the human in seat 2 of 4, seats 0, 1 and 3
        // get robot indices 0, 1 and 2, which select their name and hardness.
        int robotIndex = 0;
		for(int index = 0; index < GameManager.instance.numberOfPlayers; index++)
		{
			if(index == PawnController.humanId)
			{
                PawnController.instance.pawns[index].getModel().playerName = GameManager.instance.getHumanName();
			}
			else
			{
                PawnController.instance.pawns[index].getModel().playerName = GameManager.instance.getRobotName(robotIndex);
                PawnController.instance.pawns[index].getModel().hardness = GameManager.instance.getRobotHardness(robotIndex);
				Debug.Log(PawnController.instance.pawns[index].getModel().playerName + " - " + PawnController.instance.pawns[index].getModel().hardness);
				robotIndex++;
			}
			
            PawnController.instance.pawns[index].getModel().setInitialCash(GameManager.instance.initialCash);
        }
    }

    /// <summary>
    /// Shuffles the first numberOfPlayers seats with a Fisher-Yates pass. pawns, colors, materials
    /// and ownerMarks are swapped with the same index pair so each seat keeps its matching colour
    /// set. humanId follows the human's entry through every swap, and each swap is recorded through
    /// GameStateSaver.
    /// </summary>
    public void shuffle()
    {
        Debug.Log("color index selected: " + getHumanColorIndex());
        int colorSelectedIndex = getHumanColorIndex();
        // If the chosen colour lies beyond the active seats, for example colour 3 with 3 players,
        // its entries are copied into slot 0 and the human starts there.
        if(colorSelectedIndex >= numberOfPlayers)
        {
            PawnController.instance.pawns[0] = PawnController.instance.pawns[colorSelectedIndex];
            PawnController.instance.colors[0] = PawnController.instance.colors[colorSelectedIndex];
            PawnController.instance.materials[0] = PawnController.instance.materials[colorSelectedIndex];
            LandsController.instance.ownerMarks[0] = LandsController.instance.ownerMarks[colorSelectedIndex];
            PawnController.humanId = 0;
        }
        else
        {
            PawnController.humanId = colorSelectedIndex;
        }
        for(int index = 0; index < GameManager.instance.numberOfPlayers; index++)
        {
            PawnScript pawn = PawnController.instance.pawns[index];
            Color color = PawnController.instance.colors[index];
            Material material = PawnController.instance.materials[index];
            GameObject ownerMark = LandsController.instance.ownerMarks[index];

            // The upper bound is exclusive, so swapIndex ranges from index to numberOfPlayers - 1.
            // An entry can stay in place.
            int swapIndex = Random.Range(index, GameManager.instance.numberOfPlayers);
            
            if(index == PawnController.humanId)
            {
                PawnController.humanId = swapIndex;
            }
            else if(swapIndex == PawnController.humanId)
            {
                PawnController.humanId = index;
            }
			
            GameStateSaver.instance.setHumanColorIndex(getHumanColorIndex());
			GameStateSaver.instance.setPlayerShuffleIndex(index, swapIndex);

            PawnController.instance.pawns[index] = PawnController.instance.pawns[swapIndex];
            PawnController.instance.pawns[swapIndex] = pawn;

            PawnController.instance.colors[index] = PawnController.instance.colors[swapIndex];
            PawnController.instance.colors[swapIndex] = color;
            
            PawnController.instance.materials[index] = PawnController.instance.materials[swapIndex];
            PawnController.instance.materials[swapIndex] = material;

            LandsController.instance.ownerMarks[index] = LandsController.instance.ownerMarks[swapIndex];
            LandsController.instance.ownerMarks[swapIndex] = ownerMark;
        }
        
        Debug.Log("PawnController.humanId: " + PawnController.humanId);
    }

    public void setupSavedSettings()
    {
        instance.numberOfPlayers = PlayerPrefs.GetInt("numberOfPlayers", instance.numberOfPlayers);
        instance.rentInJail = PlayerPrefs.GetInt("rentInJail", (instance.rentInJail ? 1 : 0)) > 0 ? true : false;
        instance.initialCash = PlayerPrefs.GetInt("initialCash", instance.initialCash);
        // Hardness falls back to 1 rather than to the current field values.
        instance.player1Hardness = PlayerPrefs.GetInt("player1Hardness", 1);
        instance.player2Hardness = PlayerPrefs.GetInt("player2Hardness", 1);
        instance.player3Hardness = PlayerPrefs.GetInt("player3Hardness", 1);
    }

	public void quit()
	{
		Application.Quit();
	}
		
	public void backToMainMenu()
	{
		SceneManager.LoadScene("menu");
	}
	
	public void newSoloGame()
	{
		isOnline = false;
		// Clears the saved solo game so the new scene starts fresh instead of loading it.
		GameStateSaver.instance.removeSavedGame();
        SceneManager.LoadScene("game");
    }

    public void newOnlineGame()
    {
        isOnline = true;
        if (PhotonNetwork.connected)
        {
            // Any existing Photon connection is dropped before the game scene loads.
            PhotonNetwork.Disconnect();
        }
        SceneManager.LoadScene("game");
    }

    /// <summary>
    /// Robot index 0 maps to player1Hardness, 1 to player2Hardness, and any other index to
    /// player3Hardness.
    /// </summary>
    public int getRobotHardness(int robotIndex)
    {
        if (robotIndex == 0)
        {
            return player1Hardness;
        }
        else if (robotIndex == 1)
        {
            return player2Hardness;
        }
        else
        {
            return player3Hardness;
        }
    }

    public string getRobotName(int robotIndex)
    {
        // return robot playernames by their index
        if(GameManager.instance.isOnline)
        {
            string ret = "ROBOT-";
            if(robotIndex == 0)
            {
                ret += "A";
            }
            else if(robotIndex == 1)
            {
                ret += "B";
            }
            else if(robotIndex == 2)
            {
                ret += "C";
            }
            else
            {
                ret += "D";
            }
            return ret;
        }
        
        string preName = "JOHN";
        
		if(robotIndex == 0)
		{
            preName = "JOHN";
		}
		else if(robotIndex == 1)
		{
            preName = "ROBERT";
		}
        else
        {
            preName = "AMY";
        }
        
        return TranslatorUtil.translate(preName);
	}
	
	public string getHumanName()
	{
        // The name is cached after the first call. The first run with no stored name takes a
        // random default, translates it, appends a number from 100 to 998, since the integer upper
        // bound is exclusive, and saves the result.
        if(humanName == null)
        {
            if(PlayerPrefs.HasKey("human_name"))
            {
                humanName = PlayerPrefs.GetString("human_name");
            }
            else
            {
                humanName = PlayerPrefs.GetString("human_name", getDefaultHumanName());
                humanName = TranslatorUtil.translate(humanName);
                humanName += Random.Range(100, 999);
                setHumanName(humanName);
            }
        }
        
        return humanName;
	}
    
    public void setHumanName(string value)
    {
        humanName = value;
        PlayerPrefs.SetString("human_name", value);
    }

    private string getDefaultHumanName()
    {
        // pick a random human_name
        string[] names = new string[] { "PLAYER", "MAGNATE", "MONOPOLIST", "BARON", "BIGWIG", "VIP", "GURU", "STAR", "RICH", "BUSINESSMAN" };

        return names[Random.Range(0, names.Length)];
    }

    public int getHumanColorIndex()
    {
        return PlayerPrefs.GetInt("human_color_index", 0);
    }

    public void setHumanColorIndex(int value)
    {
		// Only colour indices 0 to 3 are stored, so 5 is saved as 3.
		PlayerPrefs.SetInt("human_color_index", Mathf.Clamp(value, 0, 3));
    }
}
