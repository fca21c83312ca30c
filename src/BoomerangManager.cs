/*
 * Shoot fires a volley of boomerangs fanned upward from this object, and the level picks both the
 * prefab and the count. Each volley gets its own BoomerangParent, so the hit list is shared within
 * a volley and fresh for the next. Every spawned controller is configured through its setters and
 * then started with Begin.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoomerangManager : MonoBehaviour {
		[SerializeField]
		private AnimationCurve Curve;
		
		[SerializeField]
		private GameObject[] Boomerang=new GameObject[3];
		
		private List<BoomerangController> BoomerangList=new List<BoomerangController>();
		
		/// <summary>
		/// Shared by all boomerangs of one volley; holds instance IDs of enemies already damaged.
		/// </summary>
		public class BoomerangParent{
				public List<int> AlreadyHitList=new List<int>();
		}
		
		public void Shoot(int Level)
		{
				// Level 0, 1 and 2 spawn 3, 5 and 7 boomerangs from Boomerang[0], [1] and [2]. Any
				// other level spawns nothing.
				switch(Level){
						case 0:
						{
								// A new list for this volley, so enemies hit by an earlier volley
								// can be hit again.
								BoomerangParent Parent=new BoomerangParent();
								
								for(int i=0;i<3;i++){
										GameObject BoomObject=(GameObject)Instantiate(Boomerang[0], transform.position,Quaternion.identity);
										BoomerangController Controller=BoomObject.GetComponent<BoomerangController>();
										// All boomerangs share the serialized curve that shapes
										// their out-and-back motion.
										Controller.MoveCurve=Curve;
										switch(i){
												case 0:
														Controller.Direction=new Vector2(0,1.0f);
													break;
												case 1:
														// Directions are normalized by the setter: (0.5, 1)
														// points about 26.6 degrees right of straight up,
														// and (-0.5, 1) mirrors it.
														Controller.Direction=new Vector2(0.5f,1.0f);
													break;
												case 2:
														Controller.Direction=new Vector2(-0.5f,1.0f);
													break;
										}
										Controller.Manager=Parent;
										// Setting Parent last before Begin places the follow
										// anchor on this object's position.
										Controller.Parent=gameObject;
										Controller.Begin();
								}
						}
							break;
						case 1:
						{
								BoomerangParent Parent=new BoomerangParent();
								
								for(int i=0;i<5;i++){
										GameObject BoomObject=(GameObject)Instantiate(Boomerang[1], transform.position,Quaternion.identity);
										BoomerangController Controller=BoomObject.GetComponent<BoomerangController>();
										Controller.MoveCurve=Curve;
										switch(i){
												case 0:
														Controller.Direction=new Vector2(0,1.0f);
													break;
												case 1:
														Controller.Direction=new Vector2(0.5f,1.0f);
													break;
												case 2:
														Controller.Direction=new Vector2(-0.5f,1.0f);
													break;
												case 3:
														// (1, 1) and (-1, 1) add a pair at 45 degrees either
														// side.
														Controller.Direction=new Vector2(1.0f,1.0f);
													break;
												case 4:
														Controller.Direction=new Vector2(-1.0f,1.0f);
													break;
										}
										Controller.Manager=Parent;
										Controller.Parent=gameObject;
										Controller.Begin();
								}
						}
							break;
						case 2:
						{
								BoomerangParent Parent=new BoomerangParent();
								
								for(int i=0;i<7;i++){
										GameObject BoomObject=(GameObject)Instantiate(Boomerang[2], transform.position,Quaternion.identity);
										BoomerangController Controller=BoomObject.GetComponent<BoomerangController>();
										Controller.MoveCurve=Curve;
										switch(i){
												case 0:
														Controller.Direction=new Vector2(0,1.0f);
													break;
												case 1:
														Controller.Direction=new Vector2(0.5f,1.0f);
													break;
												case 2:
														Controller.Direction=new Vector2(-0.5f,1.0f);
													break;
												case 3:
														Controller.Direction=new Vector2(1.0f,1.0f);
													break;
												case 4:
														Controller.Direction=new Vector2(-1.0f,1.0f);
													break;
												case 5:
														// (1, 0.5) and (-1, 0.5) widen the level-2 fan to
														// about 63.4 degrees from vertical.
														Controller.Direction=new Vector2(1.0f,0.5f);
													break;
												case 6:
														Controller.Direction=new Vector2(-1.0f,0.5f);
													break;
										}
										Controller.Manager=Parent;
										Controller.Parent=gameObject;
										Controller.Begin();
								}
						}
							break;
				}
		}
		
		// Update is called once per frame
		void Update () {
		
		}
}
