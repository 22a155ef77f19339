/*
 * Lazily created singleton whose rank and points are written to and read from PlayerPrefs on every
 * access, with defaults of 0 and 20. Online games charge 7 points at the start and return them at
 * the finish, along with the table award for the player count and finishing position; solo games
 * use 0 for both. Each change clamps points at zero and submits the total to a leaderboard.
 */
using UnityEngine;

public class UserModel
{
    private static UserModel _instance;
    public static UserModel instance
    {
        get{
            if(_instance==null)
            {
                _instance = new UserModel();
            }
            return _instance;
        }
    }

    public int rank{
        set{
            PlayerPrefs.SetInt("user_rank",value);
        }
        get{
            return PlayerPrefs.GetInt("user_rank",0);
        }
    }

    public int points
    {
        set
        {
            PlayerPrefs.SetInt("user_points", value);
        }
        get
        {
            return PlayerPrefs.GetInt("user_points", 20);
        }
    }

    public int applyGameFinishPoints(int position)
	{
		int points = 0;		
		int returnedStartPoints = 0;
		if(GameManager.instance.isOnline)
		{
			points = GameSettings.onlinePoints[GameManager.instance.numberOfPlayers][position];
			returnedStartPoints = 7;
			NativeController.trackEvent("online position "+position);
		}else
		{
			points = GameSettings.soloPoints[GameManager.instance.numberOfPlayers][position];
			returnedStartPoints = 0;
			NativeController.trackEvent("solo position "+position);
		}
		
		// For example, an online table award of -3 plus the returned 7 adds 4 to the stored
		// points.
		instance.points += points + returnedStartPoints;
		if(instance.points < 0)
		{
			instance.points = 0;
			NativeController.trackEvent("points_goes_minus");
		}
		PlayServiceUtilScript.submitScore(instance.points, "leaderboard_monopoly_top_players");
		if(points>0)
		{
			NativeController.trackEvent("points_adjust_give");
		}else
		{
			NativeController.trackEvent("points_adjust_take");
		}
		// Only the table award is returned, without the refunded start points.
		return points;
	}

	public int takePointsOnStart()
	{
		int loseStartPoints = 0;
		if(GameManager.instance.isOnline)
		{
			loseStartPoints = 7;
		}else
		{
			loseStartPoints = 0;
		}
        instance.points -= loseStartPoints;
		if(instance.points < 0)
		{
			instance.points = 0;
		}
		PlayServiceUtilScript.submitScore(instance.points, "leaderboard_monopoly_top_players");
        return loseStartPoints;
	}
}
