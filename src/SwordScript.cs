/*
 * Stores only a trailPosition reference and has no behaviour.
 */
using UnityEngine;

public class SwordScript : MonoBehaviour {

	public GameObject trailPosition;
}
