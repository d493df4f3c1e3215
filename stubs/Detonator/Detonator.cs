// Stand-in for the Detonator add-on (an explosion effect): keeps the values set on it.
using UnityEngine;

public class Detonator : MonoBehaviour
{
	public float size;
}
