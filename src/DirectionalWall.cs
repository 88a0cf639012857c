using UnityEngine;

/// <summary>
/// A wall (tagged "DirectionalWall") that turns the platformer bunny back only from one side: a
/// RIGHT wall turns a bunny walking left, a LEFT wall one walking right, BOTH turns either.
/// </summary>
public class DirectionalWall : MonoBehaviour {

	public enum Direction {BOTH, RIGHT, LEFT}

	public Direction direction;
}
