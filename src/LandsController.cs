/*
 * Keeps the board's land scripts, collected from child objects in Start, and answers land queries
 * through static helpers that all go through the singleton set in Awake. Group lookups, house
 * totals, ownership counts and monopoly checks scan the board by index 0 to 39. The instance must
 * exist and the array must be filled before any static call, and the board needs at least 40
 * lands.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandsController : MonoBehaviour
{
	public LandScript[] landObjects;
	public GameObject[] ownerMarks;
	public GameObject mortgageBlock;
	public GameObject houseObject;
	public GameObject hotelObject;

	// singleton instance
	private static LandsController _instance;

	public static LandsController instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		// singleton assignment
		_instance = GetComponent<LandsController>();
	}

	void Start ()
	{
		landObjects = GetComponentsInChildren<LandScript>();
	}
	
	public void loadLandObjects()
	{
		// The loop bound is fixed at 40, so the child count must be at least 40 or indexing
		// throws.
		for(int i = 0; i < 40; i++)
		{
			landObjects[i].load();
		}
	}

	public void deleteMemory()
	{
		for(int i = 0; i < 40; i++)
		{
			landObjects[i].deleteMemory();
		}
	}

	public static LandScript getCurrentLand()
	{
		// The current player's board position is used directly as the array index.
		return instance.landObjects[PawnController.getCurrentPlayer().getCurrentPosition()];
	}

	public static LandScript getLand(int id)
	{
		return instance.landObjects[id];
	}

	public static LandScript[] getLands()
	{
		return instance.landObjects;
	}

	public static LandScript[] getLandsByGroup(int groupId)
	{
		// A negative group id gets an empty array, so callers can loop over it without a check.
		if(groupId < 0)
		{
			return new LandScript[0];
		}
		
		LandScript[] lands;
		// Groups 0 and 7 get two slots and every other group gets three; matches fill the slots in
		// board order.
		if(groupId==0 || groupId==7)
		{
			lands = new LandScript[2];
		}
		else
		{
			lands = new LandScript[3];
		}

		int n = 0;
		for(int i = 0; i < 40; i++)
		{
			if(getLand(i).group == groupId)
			{
				lands[n] = getLand(i);
				n++;
			}
		}
		return lands;
	}

	public static int getHouseCountsByGroup(int groupId)
	{
		int result = 0;
		if(groupId < 0)
		{
			return 0;
		}

		LandScript[] lands = getLandsByGroup(groupId);
		foreach(LandScript land in lands)
		{
			result += land.houseCount;
		}
		return result;
	}

	public static LandScript[] getTransports()
	{
		return new LandScript[]{getLand(5),
			getLand(15),getLand(25),
			getLand(35)};
	}

	public static LandScript[] getCompanies()
	{
		return new LandScript[]{getLand(12),
			getLand(29)};
	}

	public static int countOwnedLands(LandScript[] lands)
	{
		int result = 0;
		foreach(LandScript land in lands)
		{
            // An owner id of -1 marks an unowned land.
            if (land.ownerId != -1)
            {
                result++;
            }
		}
		return result;
	}

	public static bool isMonopoly(LandScript land)
	{
		int toBeFind = 0;
		int found = 0;

		for(int i = 0; i<40; i++)
		{
			if(instance.landObjects[i].group == land.group)
			{
				toBeFind++;
				// The ownerId check keeps an unowned group from counting as a monopoly even though
				// all its owner ids match at -1.
				if(instance.landObjects[i].ownerId==land.ownerId 
				   && land.ownerId != -1)
				{
					found++;
				}
			}
		}
		// With a group of three all owned by player 2, both counters reach 3 and the result is
		// true; owning two of three gives 3 against 2 and false.
		if(toBeFind == found && toBeFind != 0)
		{
			return true;
		}
		return false;
	}

	public static bool isUnmortgagedMonopoly(LandScript land)
	{
		int toBeFind = 0;
		int found = 0;
		
		for(int i = 0; i<40; i++)
		{
			if (instance.landObjects[i].group == land.group)
			{
				toBeFind++;
				if (instance.landObjects[i].ownerId == land.ownerId 
				    && land.ownerId != -1 
				    && !instance.landObjects[i].isMortgaged)
				{
					found++;
				}
			}
		}
		if(toBeFind == found && toBeFind != 0)
		{
			return true;
		}
		return false;
	}
}
