/*
 * On start, lays out 12 particles as a 3 by 4 grid on the y = 0 plane, then emits one more
 * particle every frame.
 */
using UnityEngine;

public class ChageEffectController : MonoBehaviour
{ 
		ParticleSystem pe;
		
		// Use this for initialization
		void Start ()
		{
				pe=GetComponent<ParticleSystem>();
				int X=3;// NOTICE: シーズサイズの変更は無いものとする
				int Z=4;// NOTICE: シーズサイズの変更は無いものとする
				
				int[,] gridMap = new int[X,Z];
				// Emits one particle per grid cell so that GetParticles can return them for
				// positioning.
				pe.Emit(gridMap.Length);
				ParticleSystem.Particle[] pList = new ParticleSystem.Particle[gridMap.Length];
				pe.GetParticles(pList);
				
				int n = 0;
				for( int z=0; z<Z; ++z )
				{
						for( int x=0; x<X; ++x )
						{
								gridMap[x,z]=n;
								// Particle n goes to (x, 0, -z), e.g. n = 5 lands at x = 2, z = 1,
								// so rows run toward negative z.
								pList[n].position = new Vector3(x,0,-z);
								pList[n].size=1.0f;
								++n;
						}
				}
				pe.SetParticles(pList,gridMap.Length);
		}
		
		// Update is called once per frame
		void Update () {
				
				float Ang=Random.Range(0,2*Mathf.PI);
				
				// One extra particle per frame, whatever the frame rate.
				pe.Emit(1);
				
		}
}
