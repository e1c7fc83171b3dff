/*
 * Public methods that end combat by returning to the stored scene in explore mode, handing off to
 * the combat manager, or removing the combat objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CombatEndTransition : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Destroy()
    {
      GeneralFunctions.DestroyGameObject(gameObject.transform.parent.gameObject);
    }

    public void DestroyPanel()
    {
    }

    public void EndBattle()
    {
      // Keeps the parent object alive through the scene load.
      DontDestroyOnLoad(gameObject.transform.parent.gameObject);
      SceneManager.LoadScene(CurrentGameState.currentScene);
      CurrentGameState.mode = "explore";
    }

    public void RunEnd()
    {
      CombatManager.EndBattle();
    }

    public void RunDestroy()
    {
      // With an argument this calls Unity's Object.Destroy, not this class's parameterless
      // Destroy.
      Destroy(GameObject.Find("CombatBits(Clone)"));
    }
}
