/*
 * Plays the attached FMOD emitter's event as a one-shot when its Button is clicked or its Toggle
 * is switched off; a Button takes precedence.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlaySoundOnClick : MonoBehaviour
{
    public void PlaySound()
    {
        FMOD.Studio.EventInstance beep = FMODUnity.RuntimeManager.CreateInstance(GetComponent<FMODUnity.StudioEventEmitter>().Event);
        beep.start();
        // Releasing right after start lets FMOD free the instance once playback ends.
        beep.release();
    }
    // Use this for initialization
    void Start()
    {
        if (gameObject.GetComponent<Button>() != null)
        {
            gameObject.GetComponent<Button>().onClick.AddListener(() => { PlaySound(); });
        }
        else if (gameObject.GetComponent<Toggle>() != null)
        {
            // isOn is read after the change, so only switching the toggle off plays the sound.
            gameObject.GetComponent<Toggle>().onValueChanged.AddListener((bool value) => { if (!gameObject.GetComponent<Toggle>().isOn) PlaySound(); });
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
