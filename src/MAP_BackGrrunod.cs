/*
 * Plays map background animations through a static Animation found in Start; after a "rotation"
 * clip finishes, Update polls and switches back to "Idling".
 */
using UnityEngine;

public class MAP_BackGrrunod : MonoBehaviour {

    static Animation sMapAnimation;
    static bool sIsRotateAnimation;

    public static void PlayAnimation(string iName)
    {
        sMapAnimation.Play(iName);
        if (iName == "rotation")
        {
            sIsRotateAnimation = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Polls only while a rotation is pending, then clears the flag so Idling starts just once.
        if (sIsRotateAnimation)
        {
            if (!sMapAnimation.IsPlaying("rotation"))
            {
                sIsRotateAnimation = false;
                sMapAnimation.Play("Idling");
            }
        }
	}

    void Start()
    {
        sMapAnimation = GetComponentInChildren<Animation>();
    }
}
