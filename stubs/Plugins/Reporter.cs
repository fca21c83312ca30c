// Stand-in for Unity Logs Viewer's Reporter (third-party in-game log viewer): only the members the game calls.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	// Draws the log viewer's window when ReporterGUI asks; nothing is drawn here.
	public void OnGUIDraw() { }
}
