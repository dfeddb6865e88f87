/*
 * Holds four multipliers, each starting at 1, that Race reads for points, gold, starting health
 * and starting fuel. Boosters multiply one of them, and Clone gives a separate copy so changes
 * made for one race stay off the stored copy.
 */
using System;
using UnityEngine;

/// <summary>
/// Define bonus to be used in Race
/// </summary>
[Serializable]
public class RaceCombos : SerializableClass {
   
    public float pointsBonus =1;
    public float goldBonus=1;
    public float healthBonus=1;
    public float fuelBonus =1;
    /// <summary>
    /// General bonus multiplier.
    /// </summary>
    public void Multiply(BoosterType type, float bonus = 2) {
        // Each call compounds: two Money boosters at the default 2 give goldBonus 4, and a type
        // not listed changes nothing.
        switch (type) {
            case BoosterType.Fuel:
                fuelBonus *= bonus;
                break;
            case BoosterType.Health:
                healthBonus *= bonus;
                break;
            case BoosterType.Money:
                goldBonus *= bonus;
                break;
            case BoosterType.Scores:
                pointsBonus *= bonus;
                break;
        }
    }

    public RaceCombos Clone () {
        return new RaceCombos {
            fuelBonus = fuelBonus,
            goldBonus = goldBonus,
            healthBonus = healthBonus,
            pointsBonus = pointsBonus
        };
    }
}
