/*
 * Draws a button per explosion prefab, the first half down the left edge and the rest down the
 * right, each spawning its prefab at (0, 2, 0).
 */
using UnityEngine;
using CharacterController = CustomCharacterController;

public class demoGUI : MonoBehaviour
{
	public GameObject[] explosions;
	void OnGUI()
	{
		for (var i = 0; i<explosions.Length/2; i++)
		{
			GUI.color = new Color(1.0f, 0.75f, 0.5f);
            if (GUI.Button(new Rect(10, 10 + i * 30, 100, 20), explosions[i].name))
            {
				Instantiate(explosions[i], new Vector3(0, 2, 0), Quaternion.identity);
			}
        }
        
        int labelNumber = 0;
        // With an odd count the extra prefab goes right: 5 prefabs give 2 left, 3 right.
        for (var j = explosions.Length/2; j < explosions.Length; j++)
				{
					GUI.color = new Color(1.0f, 0.75f, 0.5f);
					if (GUI.Button(new Rect(Screen.width -120, 10 + labelNumber * 30, 100, 20), explosions[j].name))
					{
						Instantiate(explosions[j], new Vector3(0, 2, 0), Quaternion.identity);
					}
                    labelNumber++;
				}
	}
}
