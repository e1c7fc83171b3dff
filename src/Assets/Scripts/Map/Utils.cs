/*
 * Clamps an int: at or below min gives min, at or above max gives max.
 */
using UnityEngine;

[System.Serializable]
class Utils
{
    public static int Clamp(int value, int min, int max)
    {
        return (value <= min) ? min : (value >= max) ? max : value;
    }
}
