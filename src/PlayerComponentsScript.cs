/*
 * Holds inspector references to the player's particle systems and effect objects for other scripts
 * to use.
 */
using UnityEngine;

public class PlayerComponentsScript : MonoBehaviour {

    public ParticleSystem jumpDust;
    public ParticleRenderer daze;
    public GameObject shield;
    public ParticleSystem flameSphere;
    public ParticleSystem trailPS;
    public ParticleSystem slamExplosion;
    public GameObject slamFX;
    public GameObject magnet;
}
