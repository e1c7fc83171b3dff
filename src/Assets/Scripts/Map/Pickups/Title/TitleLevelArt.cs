using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleLevelArt : MonoBehaviour
{
    public List<GameObject> LevelArt = new List<GameObject>();
    public void ChangeArt() {
        // The int overload excludes the maximum, so exactly one item is active; an empty list does
        // nothing.
        int ranNum = Random.Range(0, LevelArt.Count);
        int i = 0;
        foreach (GameObject art in LevelArt) {
            if (i == ranNum) {
                art.SetActive(true);
            } else {
                art.SetActive(false);
            }
            i++;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
