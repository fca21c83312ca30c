/*
 * Gives tint color, alpha and brightness controls over this renderer's material "_TintColor"
 * property, on a 0..1 scale that is stored at half value. Getters double the stored value and
 * setters halve the new one; for example, QuadAlpha = 1 stores 0.5. Before Awake sets the
 * material, getters return clear or 0 and setters do nothing.
 */
using UnityEngine;

public class QuadColorController : MonoBehaviour {

	public Color QuadColor{
		get{
			if(mat != null){
				return mat.GetColor("_TintColor")*2f;
			}
			return Color.clear;
		}
		set{
			if(mat != null){
				mat.SetColor("_TintColor",value*0.5f);
			}
		}
	}
	
	public float QuadAlpha{
		get{
			if(mat != null){
				return mat.GetColor("_TintColor").a*2f;
			}
			return 0f;
		}
		set{
			if(mat != null){
				Color c = mat.GetColor("_TintColor");
				c.a = value*0.5f;
				mat.SetColor("_TintColor",c);
			}
		}
	}
	
	/// <summary>
	/// Sets r, g and b all to the same value and keeps the current alpha.
	/// </summary>
	public float QuadBrightness{
		set{
			if(mat != null){
				Color c = mat.GetColor("_TintColor");
				c.r = value*0.5f;
				c.g = value*0.5f;
				c.b = value*0.5f;
				mat.SetColor("_TintColor",c);
			}
		}
	}
	
	Material mat;
	
	// Use this for initialization
	void Awake () {
		// Renderer.material gives this renderer its own material instance, so tint changes do not
		// reach other objects that share the asset.
		mat = renderer.material;
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
