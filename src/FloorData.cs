using UnityEngine;

/// <summary>
/// A floor cell: data is its open sides, solve the solution's links through it.
/// </summary>
public class FloorData : MonoBehaviour {
	public int data;
	public int solve;
}
