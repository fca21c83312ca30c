/*
 * Once Begin runs, this moves the object toward negative z at 6 units per second. Until End it
 * wraps back near z 4, and after End it destroys itself past z -16.
 */
using UnityEngine;

public class TestBGController : MonoBehaviour {
		private Vector3 FirstPosition;
		private bool ST = false;
		private bool EN = false;
		// Use this for initialization
		void Start () {
				FirstPosition = transform.position;
		}
	
		// Update is called once per frame
		void Update () {
				if(ST){
						move();
				}
		}

		void move(){
				transform.Translate(0,0,-GameMaster.dt * 6);
				if(!EN){
						if(transform.position.z < 0){
								float lack = transform.position.z;
								Vector3 V3 = new Vector3(FirstPosition.x,FirstPosition.y,4f);
								// The overshoot is carried over, so z -0.3 becomes 3.7.
								transform.position = V3+Vector3.forward*lack;
						} 
				} 
				if(EN){
						if(transform.position.z < -16f){
								Destroy (gameObject);
						}
				}
		}

		void Begin(){
				foreach(Transform O in transform){
						O.gameObject.SetActive(true);
				}
				ST = true;
		}

		void End(){
				EN = true;
		}
}
