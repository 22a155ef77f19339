/*
 * Counts down the online turn timer in FixedUpdate. It auto-presses the roll button once 20
 * seconds remain and reports an expired turn to OnlineController. nextTurnStarted resets the timer
 * each turn, and adjustTime grants 30 extra seconds once per turn.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{
	public bool isTicking;
	public float turnMaxTime = 30;
	public float currentTurnRemainingTime { get; internal set; }
	public bool isTimeAdjusted;
	
	private static TimeController _instance;
	public static TimeController instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
    {
        _instance = this.GetComponent<TimeController>();
		// The timer starts negative, but FixedUpdate ignores it until nextTurnStarted sets
		// isTicking.
		currentTurnRemainingTime = -100f;
    }
	
	void FixedUpdate()
	{
		if(isTicking && GameManager.instance.isOnline)
		{
			if(currentTurnRemainingTime <= 0)
			{
				currentTurnRemainingTime = 0;
				GameMenuController.showMiniInfo(TranslatorUtil.translate("turn is taking too long"));
				// Stopping the timer here keeps turnTakesTooLong from being called again on every
				// tick.
				isTicking = false;
				OnlineController.instance.turnTakesTooLong();
			}
			else
			{
				if(currentTurnRemainingTime <= 20 && MenuController<GameMenuController>.instance.rollButton.activeInHierarchy)
				{
					InputManager.simulatedClickButton = MenuController<GameMenuController>.instance.rollButton.gameObject.name;
				}

				currentTurnRemainingTime -= Time.fixedDeltaTime;
			}
		}
	}

	public void nextTurnStarted()
	{
		isTicking = true;
		isTimeAdjusted = false;
		currentTurnRemainingTime = turnMaxTime;
	}
	
	public void adjustTime()
	{
		if(isTimeAdjusted)
		{
			return;
		}

		isTimeAdjusted = true;
		isTicking = true;
		currentTurnRemainingTime += 30f;
	}
}
