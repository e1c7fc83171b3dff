/*
 * Cycles a combatant's status effect icons in a panel, one at a time. ResetStatuses copies the
 * parent Combatant's effects into the list and hides the panel when the list is empty or a "Down"
 * effect is present. Update then shows the first icon after 0.1 seconds and the next one every 2
 * seconds, wrapping around after the last. ResetStatuses must run before the list holds anything,
 * because it creates the enumerator that NextStatus walks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StatusDisplay : MonoBehaviour
{
    float timer;

    public List<StatusEffect.statusEffect> statusEffects = new List<StatusEffect.statusEffect>();
    /// <summary>
    /// Enumerator over statusEffects. It is recreated by every ResetStatuses call that leaves the
    /// list non-empty.
    /// </summary>
    IEnumerator<StatusEffect.statusEffect> statusTracker;
    public GameObject Panel;
    public void ResetStatuses() {
        statusEffects.Clear();
        bool DontDisapear = false;
        foreach (StatusEffect.statusEffect statusEffect in GetComponentInParent<Combatant>().StatusEffects)
        {
            // Effects copied before Down was reached are cleared below, so a downed combatant
            // shows no icons at all.
            if (statusEffect.Name == "Down") {
                DontDisapear = true;
                break;
            }
            statusEffects.Add(statusEffect);
        }

        if (statusEffects.Count == 0 || DontDisapear == true)
        {
            statusEffects.Clear();
            Panel.SetActive(false);
        } else {
            if (!Panel.activeSelf) {
                Panel.SetActive(true);
            }
            statusTracker = statusEffects.GetEnumerator();
            timer = .1f;
        }
    }

    private void NextStatus() {
        // At the end of the list the enumerator restarts, and one recursive call shows the first
        // effect again. Update only calls this while the list is non-empty.
        if (!statusTracker.MoveNext()) { statusTracker.Reset(); NextStatus(); }
        else {
            // Removes the previous icon, meaning the panel's direct children only, before the next
            // one is added.
            foreach (Transform child in Panel.GetComponentsInChildren<Transform>())
            {
                if (child.parent == Panel.transform)
                {
                    Destroy(child.gameObject);
                }
            }
            if (statusTracker.Current.Name != "Down") {
                GameObject Status = (GameObject)Instantiate(Resources.Load("UI Prefabs/Icons/" + statusTracker.Current.Name));
                Status.transform.SetParent(Panel.transform, false);
            }
        }      
    }


    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (statusEffects.Count != 0) {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            if (timer <= 0)
            {
                timer = 2;
                NextStatus();
            }
        }
    }
}
