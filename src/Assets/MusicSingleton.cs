/*
 * Keeps one FMOD music player alive across scene loads and raises its Music Fade parameter on
 * request. StartMusic, run from Start or after a new event path is set, settles which object is
 * the shared instance. An older instance playing different music is destroyed and replaced; one
 * playing the same music survives and the newcomer destroys itself. The survivor plays its
 * emitter's event, with " Night" appended at night, and Update keeps raising Music Fade while
 * FadingMusic is set.
 */
using FMODUnity;
using UnityEngine;
using FMOD.Studio;

public class MusicSingleton : MonoBehaviour
{
    
    public FMOD.Studio.EventInstance Music;
    public FMOD.Studio.ParameterInstance Parameter;

    public bool FadingMusic;
    private static MusicSingleton instance = null;

    public static MusicSingleton Instance
    {
        get { return instance; }
    }

    public string original = string.Empty;
    
    public float FadeMusicInterval = .1f;
    public float FadeMusicMax = 3f;
    
    public void FadeMusicIntro(float value)
    {
        Debug.Log("fading music intro");
        Music.setParameterValue("Area Introduction", value);
    }
    
    public void FadeMusic()
    {
        Music.getParameterValue("Music Fade", out var value, out var finalvalue);
        Music.setParameterValue("Music Fade", value+FadeMusicInterval);
    }

    public void StartMusic(string EventData)
    {
        this.GetComponent<StudioEventEmitter>().Event = EventData;
        StartMusic();
    }
    
    public void StartMusic()
    {
        if (instance != null && instance != this)
        {
            // original is stored before the Night suffix is added, so the day and night versions
            // of one area count as the same music.
            if (instance.original != this.GetComponent<StudioEventEmitter>().Event)
            {
                Destroy(instance.gameObject);
                instance = this;
            }
            else
            {
                Destroy(this.gameObject);
                return;
            }
        }
        else
        {
            instance = this;
        }
        
        // Things to do once
        if (instance == this)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        
        

        instance.original = instance.GetComponent<StudioEventEmitter>().Event;
        
        if (CurrentGameState.TimeOfDay == "Night")
        {
            instance.GetComponent<StudioEventEmitter>().Event += " Night";
        }

        Music = RuntimeManager.CreateInstance(instance.GetComponent<StudioEventEmitter>().Event);
        
        Music.getParameter("Music Fade", out Parameter);
        Music.setParameterValue("Music Fade", 0f);
        
        
        Debug.Log("starting music");
        Music.start();
    }
    
    void OnDestroy()
    {
        // Also runs when StartMusic destroys a replaced instance, so that music stops with
        // fade-out allowed and its FMOD instance is released.
        Music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        Music.release();
    }
    
    void Start()
    {
        StartMusic();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (FadingMusic)
        {
            Music.getParameterValue("Music Fade", out var value, out var finalvalue);
            // Example: with the default interval of 0.1 the value climbs from 0 to 3 in about 30
            // frames, then FadingMusic turns off.
            if (value < 3f)
            {
                FadeMusic();
            }
            else
            {
                FadingMusic = false;
            }
        }
    }
}
