/*
 * Writes sideNr into the dice's roll when this side's trigger touches a collider tagged "Dice
 * Table".
 */
using System;
using UnityEngine;

[Serializable]
public class SideDetector : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Dice Table")
        {
            dice.roll = sideNr;
        }
    }

    public int sideNr;

    public Dice dice;
}
