/*
 * Hides scene objects according to CurrentGameState.TimeOfDay. On Start, RunDisable deactivates
 * DisableAtDay when the value is "Day" or DisableAtNight when it is "Night", and does nothing for
 * any other value. RunDisable never reactivates anything, so after the time changes, Reset must
 * run first to turn both lists back on before RunDisable applies the new gate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeOfDayGate : MonoBehaviour
{
    public List<GameObject> DisableAtDay = new List<GameObject>();
    public List<GameObject> DisableAtNight = new List<GameObject>();

    public void Reset() {
        foreach (GameObject disable in this.DisableAtDay)
        {
            disable.SetActive(true);
        }
        foreach (GameObject disable in this.DisableAtNight)
        {
            disable.SetActive(true);
        }
    }

    public void RunDisable()
    {
        // The match is exact and case-sensitive, so "day" disables nothing.
        if (CurrentGameState.TimeOfDay == "Day") {
            foreach (GameObject disable in this.DisableAtDay)
            {
                disable.SetActive(false);
            }
        } else if (CurrentGameState.TimeOfDay == "Night") {
            foreach (GameObject disable in this.DisableAtNight)
            {
                disable.SetActive(false);
            }
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        this.RunDisable();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
