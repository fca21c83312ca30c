/*
 * Once started, moves this object toward negative z every frame and wraps it back, so the stretch
 * between z 0 and -20 repeats endlessly. On each wrap it reuses the x and y recorded in Start.
 */
using UnityEngine;

public class PassageWay : MonoBehaviour {

	private Vector3 FirstPosition;
	private bool ST;
	private bool EN;
	void Start () 
	{
		FirstPosition = this.transform.position;
		Begin();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ST) this.move();
	}

	void move()
	{
		this.transform.position = this.transform.position + new Vector3(0, 0,-GameMaster.dt * 4.0f);
		
		if(EN == false)
		{
			if(this.transform.position.z < -20.0f)
			{
				// The overshoot past -20 carries into the new position, so the loop does not jump.
				// At z -20.3, delta is -0.3 and the object lands at z -0.3.
				float delta = this.transform.position.z + 20.0f;

				Vector3 V = new Vector3(FirstPosition.x, FirstPosition.y, 0.0f);

				this.transform.position = V + Vector3.forward * delta;

			}
		}

		if(EN)
		{
			if(this.transform.position.z < -16.0f)
			{
				Object.Destroy(this.gameObject);
			}
		}

	}

	void Begin()
	{
		ST = true;
	}

	void End()
	{
		EN = true;
	}



}
