using UnityEngine;

public class HitPlayer : MonoBehaviour
{

    bool isHit = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
        
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Only enemies placed under EnemyField start battles on contact.
        if(gameObject.transform.parent.name == "EnemyField") { 
            if(other.gameObject.name == "Player" && !isHit) {
                foreach (Animator a in other.gameObject.GetComponentsInChildren<Animator>())
                {
                    if (a.gameObject.name == "cat-full" && a.GetBool("inConvo") == false) // this prevents battle to start from happening if Player is already in convo w another character
                    {
                        // isHit and disabling this component stop a single contact from starting
                        // the battle twice.
                        isHit = true;
                        GetComponentInParent<CombatStarter>().StartBattle();
                        gameObject.GetComponent<HitPlayer>().enabled = false;

                    }
                }
                
                
            }
        }
    }


}
