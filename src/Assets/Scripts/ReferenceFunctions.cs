/*
 * Scripted actions that all take their arguments as a string array, so any of them can be invoked
 * with the same signature: opening the sleep canvas, full recovery, logging, placing, flipping and
 * re-expressing characters found by name, creating and destroying objects, and swapping in a
 * sidekick cat. Characters are located with GameObject.Find, so each name must match an active
 * object in the scene.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Xml.Serialization;
public class ReferenceFunctions : MonoBehaviour
{
    public void TakeNap(string[] parameters)
    {
        Instantiate(Resources.Load("UI Prefabs/SleepCanvas"));
    }
    public void FullRecovery(string[] parameters){
        GeneralFunctions.FullRecovery();
    }
    public void Call(string name, string[] parameters)
    {
    }
    public void DebugLog(string[] parameters)
    {
        Debug.Log(parameters[0]);
    }
    public void PlayAnimation(string[] parameters)
    {
    }
    public void PlaceCharacter(string[] parameters)
    {

        // Coordinates are offsets from the player. For example, {"npc","1.5","0","0"} puts npc 1.5
        // units to the right of the player. Invariant culture keeps "1.5" parsing the same under
        // any locale.
        Vector3 positionAdd = GameObject.Find("Player").transform.position;
        GameObject.Find(parameters[0]).transform.position = new Vector3(float.Parse(parameters[1], CultureInfo.InvariantCulture) + positionAdd.x, float.Parse(parameters[2], CultureInfo.InvariantCulture) + positionAdd.y, float.Parse(parameters[3], CultureInfo.InvariantCulture) + positionAdd.z);
    }
    public void FlipCharacter(string[] parameters)
    {
        if (GameObject.Find(parameters[0]).GetComponentInChildren<PlayerSpritePicker>() != null)
        {
            // parameters[1] is the direction passed to flipper: 1 ends with a negative x scale,
            // and 0 ends with a positive one.
            GameObject.Find(parameters[0]).GetComponentInChildren<PlayerSpritePicker>().flipper(int.Parse(parameters[1]));
        }
    }
    public void ChangeExpression(string[] parameters)
    {
        GameObject character = GameObject.Find(parameters[0]);
        GameObject Face = null;
        // GetComponentsInChildren includes the character itself, so the first object named "face"
        // at any depth wins.
        foreach (Transform child in character.GetComponentsInChildren<Transform>())
        {
            if (child.name == "face")
            {
                Face = child.gameObject;
                break;
            }
        }
        Face.GetComponent<ExpressionHandler>().ChangeExpression(parameters[1]);

    }
    public void DestroyObject(string[] parameters){
		foreach(string item in parameters){
			UnityEngine.Object.Destroy(GameObject.Find(item));
		}
    }
    public void CreateObject(string[] parameters){
        Instantiate(Resources.Load("Sprites/" + parameters[0]));
    }
    public void PopSidekick(string[] parameters){
        // Hides the sidekick and spawns a separate cat named sidekickConvo half a unit above the
        // player, with its mobility mode set to stop.
        GameObject.Find("sidekick").SetActive(false);
        Vector3 positionAdd = GameObject.Find("Player").transform.position;
        GameObject thing = Instantiate(Resources.Load("Sprites/cat prefabs/NormalCat")) as GameObject;
        thing.name = "sidekickConvo";
        thing.GetComponent<PlayerMobility>().mode = "stop";
        thing.GetComponentInChildren<PlayerSpritePicker>().Name = "cat4";
        thing.GetComponentInChildren<NameDisplay>().TextToDisplay = "Sausage";
        thing.transform.position = new Vector3(positionAdd.x, positionAdd.y+.5f, positionAdd.z);
    }

    void StartBattle(string[] parameters)
    {
    }
}
