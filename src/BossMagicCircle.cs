/*
 * A boss magic circle made of three big and three small rings placed evenly on two radii under
 * separate parent objects. Each frame, both parents spin about world Z and each ring also spins in
 * place, at four speeds scaled by game time. AppearCircle and DisappearCircle tween a shared alpha
 * and write a fifth of it into every ring's _TintColor.
 */
using UnityEngine;

public class BossMagicCircle : MonoBehaviour {
	[SerializeField]
	GameObject BigCirclePrefab;
	[SerializeField]
	GameObject SmallCirclePrefab;

	MeshRenderer[] BigRenderers;
	MeshRenderer[] SmallRenderers;

	/// <summary>
	/// Starts at 0; each fade begins from the current value, so an interrupted fade continues from
	/// where it stopped.
	/// </summary>
	float MaterialAlpha;

	GameObject BigParent, SmallParent;

	/// <summary>
	/// The radii are read only in Awake; changing them afterwards doesn't move the rings.
	/// </summary>
	public float BigRadius = 2f, SmallRadius = 1.5f;
	public float BigRotSpeed = 180f, BigChildRotSpeed = 270f;
	public float SmallRotSpeed = 90f, SmallChildRotSpeed = 120f;

	void Awake () {
		BigParent = new GameObject("BigParent");
		BigParent.transform.parent = this.transform;
		BigParent.transform.localPosition = Vector3.zero;
		BigParent.transform.localRotation = Quaternion.Euler(Vector3.zero);

		SmallParent = new GameObject("SmallParent");
		SmallParent.transform.parent = this.transform;
		SmallParent.transform.localPosition = Vector3.zero;
		SmallParent.transform.localRotation = Quaternion.Euler(Vector3.zero);

		BigRenderers = new MeshRenderer[3];
		SmallRenderers = new MeshRenderer[3];
		for(int i=0; i<3; i++){
			GameObject Gobj;

			Gobj = Instantiate(BigCirclePrefab) as GameObject;
			Gobj.transform.parent = BigParent.transform;
			// Angles are 0, 120 and 240 degrees; with radius 2 the first big ring sits at (2, 0).
			Gobj.transform.localPosition = new Vector3(BigRadius*Mathf.Cos(Mathf.PI*2*i/3f), BigRadius*Mathf.Sin(Mathf.PI*2*i/3f));
			Gobj.transform.localRotation = Quaternion.Euler(Vector3.zero);
			BigRenderers[i] = Gobj.GetComponent<MeshRenderer>();

			Gobj = Instantiate(SmallCirclePrefab) as GameObject;
			Gobj.transform.parent = SmallParent.transform;
			// Offset by half a step to 60, 180 and 300 degrees, so the small rings fall between
			// the big ones; with radius 1.5 the middle one is at (-1.5, 0).
			Gobj.transform.localPosition = new Vector3(SmallRadius*Mathf.Cos(Mathf.PI*2*(0.5f+i)/3f), SmallRadius*Mathf.Sin(Mathf.PI*2*(0.5f+i)/3f));
			Gobj.transform.localRotation = Quaternion.Euler(Vector3.zero);
			SmallRenderers[i] = Gobj.GetComponent<MeshRenderer>();

		}
	}

	void Start () {
	
	}

	void Update () {
		BigParent.transform.Rotate(0, 0, BigRotSpeed*GameMaster.dt, Space.World);
		SmallParent.transform.Rotate(0, 0, SmallRotSpeed*GameMaster.dt, Space.World);

		foreach(MeshRenderer BMR in BigRenderers){
			BMR.gameObject.transform.Rotate(0, 0, BigChildRotSpeed*GameMaster.dt, Space.World);
		}
		foreach(MeshRenderer SMR in SmallRenderers){
			SMR.gameObject.transform.Rotate(0, 0, SmallChildRotSpeed*GameMaster.dt, Space.World);
		}
	}


	public void AppearCircle(){
		iTween.ValueTo(gameObject, iTween.Hash("from", MaterialAlpha, "to", 1f, "time", 1.0f, "onupdate", "UpdateCircleAlpha"));
	}
	public void DisappearCircle(){
		iTween.ValueTo(gameObject, iTween.Hash("from", MaterialAlpha, "to", 0f, "time", 0.6f, "onupdate", "UpdateCircleAlpha"));
	}

	/// <summary>
	/// Full alpha 1 gives a tint alpha of 0.2.
	/// </summary>
	public void UpdateCircleAlpha(float val){
		MaterialAlpha = val;

		foreach(MeshRenderer BMR in BigRenderers)
			BMR.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, val*0.2f));
		foreach(MeshRenderer SMR in SmallRenderers)
			SMR.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, val*0.2f));
	}
}
