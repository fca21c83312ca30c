// Stand-in for the SE Natural Bloom demo's SENBDLGlobal (third-party bloom demo): only the members the game calls.
using UnityEngine;

public static class SENBDLGlobal
{
	public static SENBDLMainCube mainCube;
}

// The demo's main cube, whose glow colour the orbiting cubes follow; it registers itself when it wakes.
public class SENBDLMainCube : MonoBehaviour
{
	public Color glowColor = Color.white;

	void Awake() { SENBDLGlobal.mainCube = this; }
}
