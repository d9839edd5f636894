/*
 * Setting the static emitParticles and particleColor requests a one-off burst: the next Update
 * emits 200 particles of that colour at size 0.1 and clears the flag. Start keeps the system
 * playing at size zero so nothing shows in between.
 */
using UnityEngine;

public class PortalParticlesOnPlayer : MonoBehaviour {

    ParticleSystem ps;

    public static bool emitParticles;
    public static Color particleColor;

    int times;

    void Start()
    {
        emitParticles = false;
        ps = GetComponent<ParticleSystem>();
        particleColor = Color.white;
        ps.startSize = 0;
        ps.Play();
    }

    void Update()
    {
        if(emitParticles)
        {
            ps.startSize = 0.1f;
            ps.startColor = particleColor;
            ps.Emit(200);
            emitParticles = false;
        }

        if(PlayerBehaviour.dead)
        {
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
