/*
 * Awake collects the particle emitter of each direct child. In every late update, the public Emit
 * flag is copied to all of them, so that one flag switches emission for the whole group.
 */
using UnityEngine;

public class SpellEffectController : MonoBehaviour {
	private ParticleEmitter[] ParticleEmitters;
	public bool Emit = true;

	void Awake(){
		ParticleEmitters = new ParticleEmitter[transform.childCount];
		for (int i=0; i<transform.childCount; i++) {
			ParticleEmitters[i] = transform.GetChild(i).gameObject.GetComponent<ParticleEmitter>();
		}
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//パーティクルの出現をコントロール
	void LateUpdate(){
		foreach (ParticleEmitter emitter in ParticleEmitters) {
			emitter.emit = Emit;
		}
	}
}
