/*
 * Ring effect whose texture scrolls sideways each frame. Begin fades it in and grows it, and End
 * fades it out and then deactivates the object.
 */
using UnityEngine;

public class SparkRingController : MonoBehaviour {
		Vector3 DefaultScale;
		
		public float RotateSpeed=0.5f;
	
	// Use this for initialization
		void Awake()
		{
				// Scale at load time, the base for every scale tween in Begin.
				DefaultScale=transform.localScale;
		}
		
		// Update is called once per frame
		void Update () {
				Vector2 Offset=renderer.material.GetTextureOffset("_MainTex");
				// Scrolls the texture horizontally at RotateSpeed per second, kept between -1 and
				// 1.
				Offset.x+=GameMaster.dt*RotateSpeed;
				while(Offset.x>1.0f){
						Offset.x-=1.0f;
				}
				while(Offset.x<-1.0f){
						Offset.x+=1.0f;
				}
				renderer.material.SetTextureOffset("_MainTex",Offset);
		}
		
		public void Begin()
		{
				Color color=new Color(0.5f,0.5f,0.5f,0.5f);
				color.a=0.0f;
				// Starts fully transparent so the fade-in in this method begins from nothing.
				renderer.material.SetColor("_TintColor",color);
				
				// Starts at 0.4 of base scale, grows to 0.9 with elastic easing for 0.5
				// seconds, then grows on to 1.3 over a second.
				transform.localScale=DefaultScale*0.4f;
				// Alpha rises from 0 to 0.5 over 0.4 seconds, and iTween passes each value to
				// UpdateAlpha.
				iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",0.5f,"time",0.4f,"onupdate","UpdateAlpha","easetype",iTween.EaseType.linear));
				iTween.ScaleTo(gameObject,iTween.Hash("scale",DefaultScale*0.9f,"time",0.5f,"easetype",iTween.EaseType.easeInElastic));
				iTween.ScaleTo(gameObject,iTween.Hash("scale",DefaultScale*1.3f,"time",1.0f,"easetype",iTween.EaseType.linear,"delay",0.5f));
		}
		
		public void End()
		{
				iTween.ValueTo(gameObject,iTween.Hash("from",0.5f,"to",0.0f,"time",0.5f,"onupdate","UpdateAlpha"));
				// Deactivates just after the 0.5-second fade-out ends.
				Invoke("Off",0.51f);
		}
		
		private void UpdateAlpha(float value)
		{
				// Rebuilds the grey tint each time and changes only its alpha.
				Color color=new Color(0.5f,0.5f,0.5f,0.5f);
				color.a=value;
				renderer.material.SetColor("_TintColor",color);
		}
		
		private void Off()
		{
				gameObject.SetActive(false);
		}
}
