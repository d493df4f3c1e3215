/*
 * Controls a cone trooper that turns its waist toward the player, or toward a fixed point for
 * gunners, and dies once as a ragdoll. Update removes it when it falls far behind or below and
 * aims it until PositionDeath sets isHit. Deactivate disables a live trooper and sends a dead one
 * back to the pool.
 */
using UnityEngine;

public class EnemyMachineGunScript : MonoBehaviour {
    // public
    public int dreamReward = 5;

    public bool gunner = false;
    public GameObject gunnerLookAtPoint;

    public GameObject waistPivot;

    public AudioSource audioSourceDeath;

    public Rigidbody[] ragdolls;

    public bool lookAt = true;

    public float startWait = 0.6f;
    public float startWaitRange = 0.3f;

    // private
    private bool isHit = false;

	// Use this for initialization
	void Start () {  }
	
	// Update is called once per frame
	void Update () {
        // Removed once 45 units behind the target x or below y -200.
        if (transform.position.x <= GameController.main.GetTargetXPos () - 45 || transform.position.y < -200) {
            Deactivate ();
        }

        if (!isHit && lookAt) {
            if (GameController.main.playerControl.enemyAimPos.transform.parent.position.y > -10) {
                if (!gunner) {
                    // LookAt replaces the rotation every frame, so the -50/-20 degree offset is
                    // applied to a fresh aim each time rather than accumulating.
                    waistPivot.transform.LookAt (GameController.main.playerControl.enemyAimPos.transform.parent.position); 
                    Vector3 rotVec = waistPivot.transform.localRotation.eulerAngles;
                    rotVec.y -= 50f;
                    rotVec.x -= 20f;
                    waistPivot.transform.localRotation = Quaternion.Euler (rotVec);
                } else {
                    waistPivot.transform.LookAt (gunnerLookAtPoint.transform);
                    Vector3 rotVec = waistPivot.transform.localRotation.eulerAngles;
                    rotVec.y -= 50f;
                    rotVec.x -= 20f;
                    waistPivot.transform.localRotation = Quaternion.Euler (rotVec);
                }

            } else {
                // While the player is below -10, the waist eases back to 0 on x and y at 80
                // degrees per second.
                Vector3 endAngle = waistPivot.transform.localRotation.eulerAngles;
                endAngle.x = Mathf.MoveTowardsAngle (endAngle.x, 0f, 80f * Time.deltaTime);
                endAngle.y = Mathf.MoveTowardsAngle (endAngle.y, 0f, 80f * Time.deltaTime);
                waistPivot.transform.localRotation = Quaternion.Euler (endAngle);
            }
        }
    }

    public void Death (string method = "none") {
        PositionDeath (GameController.main.player.transform.position + Vector3.up, method);
    }

    public void PositionDeath (Vector3 pos) {
        PositionDeath (pos, "none");
    }

    /// <summary>
    /// Runs once, guarded by isHit, and unparenting detaches the trooper from its carrier. "gs"
    /// raises the force origin by 2. "tame" lowers it by 1 and skips the forces.
    /// </summary>
    public void PositionDeath (Vector3 pos, string method = "none") {
        if (!isHit) {
            isHit = true;
            tag = "Untagged";
            transform.parent = null;
            AchievementController.main.AddCumulativeConeKill ();

            if (method == "gs") {
                pos += Vector3.up * 2f;
            }
            if (method == "tame") {
                pos -= Vector3.up;
            }

            rigidbody.constraints = RigidbodyConstraints.None;
            rigidbody.isKinematic = false;


            AudioController.Play3dAudio (AudioController.main.enemyDying.RandomElement (), audioSourceDeath, 1f);

            for (int i = 0; i < ragdolls.Length; i ++) {
                ragdolls [i].isKinematic = false;
                ragdolls [i].collider.isTrigger = false;
                if(ragdolls[i].collider.enabled) {
                    Physics.IgnoreCollision (ragdolls [i].collider, GameController.main.player.collider);
                }
                if (method == "tame") {
                    continue;
                }
                // Each ragdoll is pushed away from pos at the player's position, with jitter of 1
                // to 2 on x, 0 to 1 on y and -1 to 1 on z, all times 2000.
                ragdolls [i].AddForceAtPosition (((transform.position - pos) + new Vector3(Random.value + 1f, Random.value, -2f * Random.value + 1f)) * 2000f, GameController.main.player.transform.position); 
            }

            // The body stops colliding with the player, and the player receives dreamReward
            // dreams.
            Physics.IgnoreCollision (collider, GameController.main.player.collider);

            GameController.main.playerControl.AddDreams (dreamReward);
        }
    }

    void Deactivate () {
        if (!isHit) {
            gameObject.SetActive (false);
            audio.Stop ();
        } else {
            ObjectPooler.main.ResetEnemyInstance (gameObject);
        }
    }
}
