/*
 * Plays footstep sounds for a cat. When a leg steps, it probes just below that leg for walking
 * surfaces and takes the tag of the one with the highest z. It then starts the FMOD step event
 * with a parameter of that name set to 1. Separately, it keeps per-z tables recording which
 * surface each of four slots touches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlaySoundOnStep : MonoBehaviour
{
	/// <summary>
	/// Keyed by z. Each entry holds four slots, written by index in UpdateCollisions and cleared in
	/// RemoveCollisions; collisions itself is never cleared.
	/// </summary>
	public Dictionary<int, string[]> Surfaces = new Dictionary<int, string[]> (); 
    public string[] collisions;
    GameObject CurrentLeg;
    public bool ShouldPlay;
    public void UpdateCollisions(int index, string surface, int z)
    {
		if (!Surfaces.ContainsKey(z))
		{
			Surfaces.Add (z, new string[4]);
		}
		Surfaces [z] [index] = surface;
		collisions [index] = surface;
    }
	public void RemoveCollisions(int index, string surface, int z)
	{
		if(Surfaces.ContainsKey(z)){
			Surfaces [z] [index] = null;
		}
	}


    public string FindTopCollision(string leg)
    {
        string group = string.Empty;
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name == leg)
            {
                GameObject thisLeg = child.gameObject;
                // The probe point is one sprite height below the leg's pivot, with a tiny radius
                // so only surfaces at that point count.
                Collider2D[] nearbyWalkingsurfaces = Physics2D.OverlapCircleAll(new Vector2(thisLeg.transform.position.x, thisLeg.transform.position.y - thisLeg.GetComponent<SpriteRenderer>().bounds.size.y), .01f);
                if (nearbyWalkingsurfaces.Length > 0)
                {
                    // Starting at -1 means a surface wins only with z above -1. If none qualifies,
                    // the result stays an empty string.
                    float greatestZ = -1;
                    foreach (Collider2D thisWalkingsurface in nearbyWalkingsurfaces)
                    {
                        GameObject thisWalkingObject = thisWalkingsurface.gameObject;
                        if (thisWalkingObject != thisLeg && thisWalkingObject.GetComponent<WalkingSurface>() != null)
                        {
                            if (thisWalkingObject.transform.position.z > greatestZ)
                            {
                                greatestZ = thisWalkingObject.transform.position.z;
                                group = thisWalkingObject.GetComponent<WalkingSurface>().SurfaceTag;
                            }
                        }
                    }
                }
                break;
            }
        }
        return group;
    }

    public void CatStep(string leg)
    {
        if(ShouldPlay){
            PlaySound(FindTopCollision(leg));
        }
    }
    public void PlaySound(string surface)
    {
        FMOD.Studio.EventInstance Step = FMODUnity.RuntimeManager.CreateInstance(GetComponent<FMODUnity.StudioEventEmitter>().Event);
        // The surface tag names the FMOD parameter; for example, tag grass sets parameter grass to
        // 1 on this instance.
        Step.setParameterValue(surface, 1);
        Step.start();
        Step.release();
    }
    // Use this for initialization
    void Start()
    {
		collisions = new string[4]{"0", "1", "2", "3"};
    }

    // Update is called once per frame
    void Update()
    {

    }
}
