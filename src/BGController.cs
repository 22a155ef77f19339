/*
 * Roll clears the dice controller, adds howManyDice dice of the configured type and color, and
 * rolls them. RollComplete runs the player's Move coroutine for the rolled result and waits for it
 * to finish. ChangeScene loads a scene by build index.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BGController : MonoBehaviour
{
    public virtual void ChangeScene(int scene)
    {
        Application.LoadLevel(scene);
    }

    public virtual IEnumerator RollComplete(int result)
    {
        yield return StartCoroutine(player.Move(result));
    }

    public virtual void Roll()
    {
        diceController.Reset();
        diceController.AddDice(diceType, diceColor, howManyDice);
        diceController.Roll();
    }

    public virtual void Update()
    {
    }

    public BGPlayer player;

    public int diceType;

    public int diceColor;

    public int howManyDice;

    public DiceController diceController;
}
