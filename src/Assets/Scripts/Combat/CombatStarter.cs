using UnityEngine;

// a combat area: its enemies (EnemyField) and the places the fighters take when the battle starts there
public class CombatStarter : MonoBehaviour
{
    public string BattleType; // "MiniBoss", "Boss" or a plain battle
    public string EncounterName; // the banner's title
    public GameObject Transition; // the battle transition, brought when the battle starts
    public GameObject EnemyField;
    public GameObject SetActiveOnWin;
    public GameObject PlayerPosition;
    public GameObject SidekickPosition;
    public GameObject[] EnemyPosition = new GameObject[3];
    public string[] QuestEntryOnWin = new string[0]; // "Quest#entry#state"
    public bool CanRun = true;
    public bool toFlip;

    public void StartBattle()
    {
        StartSpecificBattle(EncounterName);
    }

    // stops the player and brings the transition, whose BattleTransition event places the fighters
    public void StartSpecificBattle(string encounterName)
    {
        if (!enabled)
        {
            return;
        }
        enabled = false;
        EncounterName = encounterName;
        GameObject.Find("Player").GetComponent<PlayerMobility>().enabled = false;
        Transition = (GameObject)Instantiate(Resources.Load("Tools/BattleTransition"));
        Transition.GetComponent<SceneTransition>().Execute(gameObject);
    }

    // brings the battle's menus and fighters and hands this area to CombatManager; the banner then starts the turns
    public void SetPositions()
    {
        GameObject bits = (GameObject)Instantiate(Resources.Load("Tools/CombatBits"));
        CombatManager.CurrentCombatArea = gameObject;
        CombatManager.PlayerPosition = PlayerPosition;
        CombatManager.SidekickPosition = SidekickPosition;
        CombatManager.EnemyPosition = EnemyPosition;
        CombatManager.TurnCycle = bits.GetComponentInChildren<TurnCycle>().gameObject;
        CombatManager.EnemyField = EnemyField;
        CombatManager.QuestEntryOnWin = QuestEntryOnWin;
        CombatManager.CanRun = CanRun;
        CombatManager.toFlip = toFlip;
        CombatManager.SetUp();
        bits.GetComponentInChildren<EncounterTitle>().SetText(EncounterName);
    }
}
