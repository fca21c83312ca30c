// Stand-in for Unity Logs Viewer's Reporter (third-party in-game log viewer): only the members the game calls.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	// The log viewer is placed once, in the first scene, and keeps itself across scene loads.
	void Awake() { DontDestroyOnLoad(gameObject); }

	// Draws the log viewer's window when ReporterGUI asks; nothing is drawn here.
	public void OnGUIDraw() { }
}
