/*
 * Draws green scene-view gizmos outlining a 10 by 10 box that runs from z 0 to 100: four edges
 * along z at the corners, and wire squares at z 0, 50 and 100.
 */
using UnityEngine;

public class FrameLine : MonoBehaviour {
	// Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {

	}

    // キューブを表示する
    void OnDrawGizmos()
    {
        //枠の描画
        Gizmos.color = Color.green;
        Gizmos.DrawLine(new Vector3(5.0f, 5.0f, 0), new Vector3(5.0f, 5.0f, 100.0f));
        Gizmos.DrawLine(new Vector3(5.0f, -5.0f, 0), new Vector3(5.0f, -5.0f, 100.0f));
        Gizmos.DrawLine(new Vector3(-5.0f, 5.0f, 0), new Vector3(-5.0f, 5.0f, 100.0f));
        Gizmos.DrawLine(new Vector3(-5.0f, -5.0f, 0), new Vector3(-5.0f, -5.0f, 100.0f));


        for (int i = 0; i <= 2; i++)
        {
            Gizmos.DrawWireCube(new Vector3(0, 0, i*50.0f), new Vector3(10.0f, 10.0f, 0.0f)); //X,Y,Z

        }
    }
}
