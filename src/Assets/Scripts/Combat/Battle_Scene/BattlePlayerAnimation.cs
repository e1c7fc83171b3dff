/*
 * Each frame, turns the Animator's tail flag off while any pounce, scratch or bite flag is set,
 * and back on otherwise.
 */
using UnityEngine;

public class BattlePlayerAnimation : MonoBehaviour
{
  

    // Update is called once per frame
    void Update()
    {
        bool isTrue = true;
        Animator anim = GetComponent<Animator>(); 

        if (anim.GetBool("attack-pounce") == isTrue | anim.GetBool("attack-scratch") == isTrue | anim.GetBool("attack-bite") == isTrue) 
        {
            anim.SetBool("tail", false);
        }
        else anim.SetBool("tail", true);
    }
}
