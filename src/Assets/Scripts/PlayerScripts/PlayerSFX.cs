using UnityEngine;

//SFX for the player and if needs be, enemies. Not made for rain noises, although that has not been set yet
public class PlayerSFX : MonoBehaviour
{

    private AudioClip leg1Clip; // legs 1 audio clip
    private AudioClip leg2Clip; // legs 2 audio clip
    private AudioSource leg1Source; // legs 1 audio source
    private AudioSource leg2Source; // legs 2 audio source

    public void PlaySound(string sound)
    {
        // Sounds only play when the parent object is named "Player". For anything else the call
        // does nothing.
        if (transform.parent.name == "Player")
        {
            if (sound == "footstep1")
            {
                //first leg sound
                Object[] Sounds = Resources.LoadAll("Sound/SFX/Grass/Short Walk/");
                // Clips are numbered from 1. The integer Random.Range picks 1 to Length, so with 4
                // assets in the folder it loads "Short Walk Grass 1" to "4". Every asset in the
                // folder counts, so the folder should hold only these clips.
                leg1Clip = Resources.Load<AudioClip>("Sound/SFX/Grass/Short Walk/" + "Short Walk Grass " + Random.Range(1, Sounds.Length + 1));
                leg1Source.clip = leg1Clip;
                leg1Source.Play();
            }
            else if (sound == "footstep2")
            {
                //second leg sound
                Object[] Sounds = Resources.LoadAll("Sound/SFX/Grass/Short Walk/");
                leg2Clip = Resources.Load<AudioClip>("Sound/SFX/Grass/Short Walk/" + "Short Walk Grass " + Random.Range(1, Sounds.Length + 1));
                leg2Source.clip = leg2Clip;
                leg2Source.Play();
            }
            // if he's running this will be used.
            else if (sound == "run")
            {
                Object[] Sounds = Resources.LoadAll("Sound/SFX/Grass/Long Walk/");
                leg1Clip = Resources.Load<AudioClip>("Sound/SFX/Grass/Long Walk/" + "Long Walk Grass " + Random.Range(1, Sounds.Length + 1));
                leg1Source.clip = leg1Clip;
                leg1Source.Play();
            }
            // Releases what LoadAll pulled in that no longer has a reference.
            Resources.UnloadUnusedAssets();

        }




    }
    // Use this for initialization
    void Start()
    {
        // The sources are matched by the child names "legs1" and "legs2". PlaySound relies on both
        // being found here.
        foreach (AudioSource source in gameObject.GetComponentsInChildren<AudioSource>())
        {
            if (source.gameObject.name == "legs1")
            {
                leg1Source = source;
                leg1Clip = leg1Source.clip;
            }
            else if (source.gameObject.name == "legs2")
            {
                leg2Source = source;
                leg2Clip = leg2Source.clip;
            }

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
