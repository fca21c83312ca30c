// Stand-in for iTweenPath (the iTween path-editor component): only the fields the game reads and writes.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public Color pathColor = Color.cyan;
    public List<Vector3> nodes = new List<Vector3>() { Vector3.zero, Vector3.zero };
}
