/*
 * Shows a popup naming a bankrupt player in their pawn material and colour, and closes it on the
 * OK button. setup must run before the popup is enabled, because OnEnable reads the static id it
 * stores.
 */
using UnityEngine;

public class BankruptMenuScript : MonoBehaviour
{
    public TextMesh playerName;
    public MeshRenderer pawn;

    private static int playerId;

    public static void setup(int playerIdParam)
    {
        playerId = playerIdParam;
    }

    void OnEnable()
    {
		MenuController<GameMenuController>.instance.popups.messagesPage.SetActive(false);
        pawn.material = PawnController.instance.materials[playerId];
        playerName.color = PawnController.instance.colors[playerId];
        playerName.text = PawnController.getPlayer(playerId).getModel().playerName;
        // Offline the timer is paused while the popup is open, and the OK handler releases it.
        if (!GameManager.instance.isOnline)
            TimerUtil.pause();
    }



    void Update()
    {
        switch (InputManager.clickedButton)
        {
        case "BankruptMenu_OKButton":
            InputManager.clickedButton = null;

            SoundEffects.playSound(SoundEffects.instance.buttonClick2);
            TimerUtil.release();
            MenuController<GameMenuController>.instance.popups.bankruptMenu.SetActive(false);
            break;
        default:
            break;
        }
    }
}
