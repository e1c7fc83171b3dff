/*
 * Holds the experience and currency an enemy awards, fixed at construction.
 */
using UnityEngine;

public class Enemy
{
    public Enemy(int experience, int currency) {
        experienceGiven = experience;
        currencyGiven = currency;
    }

    public int experienceGiven { get; private set; }
    public int currencyGiven { get; private set; }
}
