/*
 * Moves the object along its local Z at one unit per GameMaster.dt.
 */
using MadLevelManager;
using UnityEngine;

public class SlashMove : MonoBehaviour 
{
	
	void Start () 
    {
	
	}
	
	void Update () 
    {
        transform.Translate(0, 0, 1 * GameMaster.dt);
	}
}
