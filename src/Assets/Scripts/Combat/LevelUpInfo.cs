using UnityEngine;
using UnityEngine.UI;

public class LevelUpInfo : MonoBehaviour
{
    // shows which cat went up a level, and to which level
    public void SetInfo(string name, string level)
    {
        gameObject.GetComponent<Text>().text = name + " reached level " + level + "!";
    }
}
