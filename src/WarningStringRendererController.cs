/*
 * Sets one shared tint on every child mesh; the renderers are collected once in Awake.
 */
using UnityEngine;

public class WarningStringRendererController : MonoBehaviour {
	MeshRenderer[] MeshRenderers;
	void Awake () {
		MeshRenderers = new MeshRenderer[transform.childCount];
		for(int i=0;i<transform.childCount;i++){
			MeshRenderers[i] = transform.GetChild(i).gameObject.GetComponent<MeshRenderer>();
		}
	}
	
	public void SetMeshAlpha(float val){
		// The alpha is halved, so val 1 gives a tint alpha of 0.5.
		Color col = new Color(0.5f,0.5f,0.5f,val/2);
		foreach(MeshRenderer mesh_renderer in MeshRenderers){
			mesh_renderer.material.SetColor("_TintColor",col);
		}
	}
}
