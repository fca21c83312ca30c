/*
 * Spawns a combo shower effect at a given position and passes it the combo count and base point.
 * Awake copies the prefab into a static field so the static spawn method can reach it.
 */
using UnityEngine;

public class ComboParticleFactory : MonoBehaviour {
[SerializeField]
private GameObject ComboShowerPrefab;

private static GameObject stComboShowerPrefab;

	void Awake(){
		stComboShowerPrefab = ComboShowerPrefab;
	}

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}


	public static void CreateComboShower( Vector2 Position, int ComboNum, int BasePoint)
	{
		ComboShower csComboShower = (Instantiate (stComboShowerPrefab, Position, Quaternion.identity) as GameObject).GetComponent<ComboShower>();
		csComboShower.ComboNum = ComboNum;
		csComboShower.BasePoint = BasePoint;
	}
}
