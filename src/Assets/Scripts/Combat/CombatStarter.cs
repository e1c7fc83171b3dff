using UnityEngine;

public class CombatStarter : MonoBehaviour
{
    public string BattleType;
    public string EncounterName;
    public GameObject Transition;
    public GameObject EnemyField;
    public GameObject SetActiveOnWin;

    public void StartBattle()
    {
    }

    public void StartSpecificBattle(string encounterName)
    {
    }

    public void SetPositions()
    {
    }
}
