// Stand-in for the TrailArc add-on (a sword-swing trail): keeps the values set on it.
using UnityEngine;

public class TrailArc : MonoBehaviour
{
	public bool emit;
	public Color[] colors;
}
