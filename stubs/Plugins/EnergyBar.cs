// Stand-in for Energy Bar Toolkit's EnergyBar (third-party UI asset): only the members the game calls.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public int valueCurrent = 50;
}
