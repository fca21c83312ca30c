// Stand-in for Energy Bar Toolkit's EnergyBar (third-party UI asset): only the members the game calls.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public int valueMin = 0;
	public int valueMax = 100;
	public int valueCurrent = 50;
}
