using UnityEngine;
using UnityEngine.UI;

public class ExperienceCounter : MonoBehaviour
{
    public int Experience;
    private float CurrentCount = 0f; // this starts at zero, until Experience is assigned and this text component is enabled
    public string Type; // the type of goods that you are counting 'experience' or 'currency'

    private float CounterVelocity = 0f;
    private float CounterTime = 50f;
    public CombatantFull.combatantFull player;

    public bool EndCounter;
    private bool AddExperience = true;


    public bool StillCounting = true;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Text>().text = CurrentCount + " " + Type; // type is to show XP or currency, and to keep track of it
    }

    public void EndCount()
    {
        EndCounter = true;
        StillCounting = false;
        // Clearing AddExperience and setting EndCounter keep Update from granting the same XP
        // twice.
        AddExperience = false;
        // Snaps the text to the exact total, since the float count can overshoot the last step.
        GetComponent<Text>().text = Experience + " " + Type;

        if(Type == "XP")
        {
            player.AddExperience(Experience, player);
        }
        
        Debug.Log("Experience added");
    }

    // Update is called once per frame
    void Update()
    {
        
        if (EndCounter != true) // if counter has ended, stop counting and get out of here
        {
            // Velocity is set once, on the first frame with a non-zero total; changing Experience
            // afterwards does not rescale it.
            if(Experience != 0 && CounterVelocity == 0)
            {
                // Float division spreads the total over about 50 frames; e.g. 200 XP counts up by
                // 4 per frame.
                CounterVelocity = Experience / CounterTime; // the divide is the number of frames to count over
            }

            // StillCounting stays false once the count has reached the total.
            StillCounting = false;
            if(CurrentCount < Experience) // count up until you reach your Experience total
            {
                StillCounting = true;
                CurrentCount += CounterVelocity;
                GetComponent<Text>().text = (int)CurrentCount + " " + Type;
            }
            

            // add Experience at the end of the count
            if (Type == "XP" && Experience != 0 && CurrentCount >= Experience && AddExperience == true)
            {
                EndCount();
            }
        }
        
    }


}
