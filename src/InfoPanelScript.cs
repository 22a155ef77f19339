/*
 * Shows one player's panel: the name in that player's colour, an active-turn marker, land and card
 * icons, cash-change pop-ups and a turn countdown. Awake hides the panel, and activate must run
 * first, since it stores the player id that Update and setTurnStarted compare against. While the
 * shared TimeController ticks, only the current player's panel shows the timer, and the other
 * panels clear theirs.
 */
using UnityEngine;

public class InfoPanelScript : MonoBehaviour
{
    public TextMesh title;
    public GameObject activeMarker;
    public GameObject bankruptMarker;
    public TextMesh cashValue;
    public TextMesh netWorthValue;
    public MiniInfoScript miniInfo;
    public MiniInfoScript messageText;
    public TextMesh timerText;
    /// <summary>
    /// Read from the text mesh in Awake. While the timer text still has this colour, Update treats
    /// the under-ten-second warning as not yet fired.
    /// </summary>
    Color timerDefaultColor;
    int lastSecondValue;

    public CardIconScript[] landIcons;
    public CardIconScript[] cardIcons;

    public GameObject tradeButton;
    public GameObject messageButton;

    int playerId;

    void Awake()
    {
        gameObject.SetActive(false);
        timerDefaultColor = timerText.color;
    }

    void Update()
    {
        if(TimeController.instance.isTicking)
        {
            if(playerId == PawnController.getCurrentPlayerIndex())
            {
                // A negative remaining time is clamped to zero in the shared controller itself, so
                // it is shown as zero.
                if(TimeController.instance.currentTurnRemainingTime<0)
                {
                    TimeController.instance.currentTurnRemainingTime = 0f;
                }
                timerText.text = TimerUtil.timeToString(TimeController.instance.currentTurnRemainingTime);
                if(TimeController.instance.currentTurnRemainingTime<10)
                {
                    // The first frame below 10 seconds plays the sound, shows the warning and
                    // turns the text red. Later frames play the sound once each time the
                    // whole-second value changes; for example, going from 9.4 to 8.9 moves it from
                    // 9 to 8.
                    if(timerText.color == timerDefaultColor)
                    {
                        SoundEffects.playSound(SoundEffects.instance.showPawnInOrder);
                        GameMenuController.showMiniInfo(TranslatorUtil.translate("time is passing!"));
                        timerText.color = Color.red;
                        lastSecondValue = 9;
                    }else if(lastSecondValue != Mathf.FloorToInt(TimeController.instance.currentTurnRemainingTime))
                    {
                        SoundEffects.playSound(SoundEffects.instance.showPawnInOrder);
                        lastSecondValue = Mathf.FloorToInt(TimeController.instance.currentTurnRemainingTime);
                    }
                }else if (timerText.color != timerDefaultColor)
                {
                    // Restoring the colour once time is back at 10 or more re-arms the warning.
                    timerText.color = timerDefaultColor; 
                }
               
            }else if (timerText.text != string.Empty)
            {
                // The other players' panels are blanked once, while their text is non-empty.
                timerText.color = timerDefaultColor;
                timerText.text = string.Empty;
            }
        }
    }

    public void activate(int playerId)
    {
        this.playerId = playerId;
        title.text = PawnController.getPlayer(playerId).getModel().playerName;
        title.color = PawnController.instance.colors[playerId];
        if (playerId == PawnController.getCurrentPlayerIndex())
        {
            activeMarker.SetActive(true);
        }else
        {
            activeMarker.SetActive(false);
        }
        if (tradeButton != null)
        {
        	tradeButton.name = "TradeButton"+playerId;
        }
        if (messageButton != null)
        {
        	messageButton.name = "MessageButton"+playerId;
        }
        gameObject.SetActive(true);
    }

    public void setTurnStarted()
    {
        if(playerId == PawnController.humanId)
        {
            SoundEffects.playSound(SoundEffects.instance.humanPlayerTurnNotifySound);
        }else
        {
            SoundEffects.playSound(SoundEffects.instance.setPlayerTurn);
        }
        activeMarker.SetActive(true);
    }

    public void setTurnEnded()
    {
        activeMarker.SetActive(false);
    }

    public void addLandCard(int landId)
    {
        try
        {
            // An out-of-range landId throws and is caught, so out-of-range ids and empty slots are
            // both ignored without an error.
            if (landIcons[landId] == null)
                return;
        }catch
        {
            return;
        }
        landIcons[landId].StartCoroutine("show");
    }

    public void removeLandCard(int landId)
    {
        try
        {
            if (landIcons[landId] == null)
                return;
        }catch
        {
            return;
        }
        landIcons[landId].StartCoroutine("hide");
    }
    
    public void showCashChangeMiniInfo(int cashChange)
    {
		if(cashChange > 0)
		{
			miniInfo.showInfo("+"+ StringFormatter.formatMoney(cashChange),MiniInfoScript.GREEN);
		}else if(cashChange<0)
		{
			// A zero change shows nothing. Negative amounts get no prefix added here, while
			// positive ones get a plus.
			miniInfo.showInfo(string.Empty + StringFormatter.formatMoney(cashChange),MiniInfoScript.RED);
		}
    }

}
