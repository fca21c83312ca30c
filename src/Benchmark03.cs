/*
 * Spawns NumberOfNPC yellow "@" labels stacked at the world origin when the scene starts.
 * SpawnType 0 builds them with TextMeshPro, and any other value builds them with legacy TextMesh
 * and TheFont, so both renderers can be compared under the same load.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Benchmark 03 to compare TextMeshPro vs. Unity Text (UGUI). - Instantiates multiple H.U.D. text objects at same location.
/// </summary>
public class Benchmark03 : MonoBehaviour
{   
    public int SpawnType = 0;
    public int NumberOfNPC = 12;

    public Font TheFont;


    private TextMeshProFloatingText floatingText_Script;

    void Awake()
    {
    
    }


    // Use this for initialization
    void Start()
    {   
        // With the default of 12, twelve objects are created in one frame. A count of zero or less
        // creates none.
        for (int i = 0; i < NumberOfNPC; i++)
        {
            if (SpawnType == 0)
            {
                GameObject go = new GameObject();
                go.transform.position = new Vector3(0, 0, 0);

                TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
                textMeshPro.anchor = TMPro.AnchorPositions.Center;
                textMeshPro.fontSize = 96;
                textMeshPro.text = "@";
                textMeshPro.color = new Color32(255, 255, 0, 255);
            }
            else
            {
                GameObject go = new GameObject();
                go.transform.position = new Vector3(0, 0, 0);

                TextMesh textMesh = go.AddComponent<TextMesh>();
                // This branch reads TheFont's material, so TheFont must be assigned in the
                // Inspector.
                textMesh.renderer.sharedMaterial = TheFont.material;
                textMesh.font = TheFont;
                textMesh.anchor = TextAnchor.MiddleCenter;
                textMesh.fontSize = 96;
                textMesh.color = new Color32(255, 255, 0, 255);  // Yellow
                textMesh.text = "@";
            }              

        }
    }

}
