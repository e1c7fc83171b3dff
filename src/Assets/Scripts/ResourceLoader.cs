/*
 * Loads the shared UI Button and Battle Menu canvas prefabs from Resources by fixed path.
 */
using UnityEngine;

public static class ResourceLoader {
	
    public static UnityEngine.UI.Button LoadButton(){
        return Resources.Load<UnityEngine.UI.Button>("UI/Button");
    }

    public static Canvas LoadBattleMenu(){
        return Resources.Load<Canvas>("UI/Battle Menu");
    }
}
