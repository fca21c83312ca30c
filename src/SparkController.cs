/*
 * Fades the particle system's tint: set to half-strength grey, held for half a second, then alpha
 * falls to zero.
 */
using UnityEngine;
using System.Collections;

public class SparkController : MonoBehaviour {

		private float Alpha;
	
		// Use this for initialization
		void Start ()
		{
				
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		public void StartDecreaseAlpha()
		{
				StartCoroutine(DecreaseAlpha());
		}
		
		private IEnumerator DecreaseAlpha()
		{
				// The tint is overwritten on every start, so a repeated call restarts the fade.
				Color color=new Color(0.5f,0.5f,0.5f,0.5f);//ビビらせないように控えめに初期化
				particleSystem.renderer.material.SetColor("_TintColor",color);
			
				yield return new WaitForSeconds(0.5f);
				
				Alpha=0.5f;
				// At 0.85 per second the alpha goes from 0.5 to zero in about 0.59 seconds; it may
				// end slightly below zero.
				while(Alpha>0.0f){
						Alpha-=GameMaster.dt*0.85f;
						color=particleSystem.renderer.material.GetColor("_TintColor");
						color.a=Alpha;
						particleSystem.renderer.material.SetColor("_TintColor",color);
						
						yield return null;
				}
		}
}
