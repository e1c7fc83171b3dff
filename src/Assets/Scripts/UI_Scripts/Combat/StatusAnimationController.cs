/*
 * Shows one status icon in three slots and fires a one-shot animation trigger after a countdown.
 * SetIcons loads the named prefab three times, once per slot. Update counts Timer down and, once
 * it reaches zero or below, sets the TriggerType trigger a single time.
 */
using UnityEngine;

public class StatusAnimationController : MonoBehaviour {

    public GameObject IconA;
    public GameObject IconB;
    public GameObject IconC;

    public bool Triggered = false;
    public string TriggerType = string.Empty;


    public float Timer = 1000;

    public void Destroy()
    {
        Destroy(gameObject);
    }


    public void SetIcons(string StatusName)
    {
        Debug.Log(StatusName);
        GameObject IconObjectA = (GameObject)Instantiate(Resources.Load("UI Prefabs/Icons/StatusBattle/" + StatusName));
        Vector3 a = IconObjectA.transform.position;
        IconObjectA.transform.SetParent(IconA.transform, false);

        GameObject IconObjectB = (GameObject)Instantiate(Resources.Load("UI Prefabs/Icons/StatusBattle/" + StatusName));
        a = IconObjectB.transform.position;
        IconObjectB.transform.SetParent(IconB.transform, false);


        GameObject IconObjectC = (GameObject)Instantiate(Resources.Load("UI Prefabs/Icons/StatusBattle/" + StatusName));
        a = IconObjectC.transform.position;
        IconObjectC.transform.SetParent(IconC.transform, false);
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {

        if (!Triggered)
        {
            // While Timer stays at 1000 the countdown never starts, so another script must change
            // it first. A value of exactly 0 skips the subtraction but still fires the trigger
            // below.
            if (Timer != 1000f && Timer != 0)
            {
                Timer -= Time.deltaTime;
            }

            if (Timer <= 0)
            {
                Triggered = true;
                GetComponent<Animator>().SetTrigger(TriggerType);
            }
        }
	}
}
