/*
 * Sets hit once the arm's GAF clip reaches frame 23; hit then stays true, and
 * BossFightPortalBehaviour polls it.
 */
using UnityEngine;
using GAF.Core;

public class BossFightArmBehaviour : MonoBehaviour 
{

    public bool hit;
    GAFMovieClip clip;

    void Start()
    {
        clip = GetComponent<GAFMovieClip>();
    }

    void Update()
    {
        if(clip.currentFrameNumber == 23)
        {
            hit = true;
        }
    }
}
