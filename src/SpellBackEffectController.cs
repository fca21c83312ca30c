/*
 * Fades a group of sprite and mesh renderers in and out together by scaling each renderer's
 * starting alpha by one shared rate from 0 to 1. Awake records those starting alphas, then hides
 * and deactivates the object. Appear reactivates it and tweens the rate up through iTween, which
 * calls UpdateAlpha by name on every step. Disappear tweens the rate down and deactivates the
 * object when the tween completes.
 */
using UnityEngine;
//スペルの背景のねじれたようなものを3Dで描画
//Disappear,Appearでゆっくりフェードアウト,インを行う
public class SpellBackEffectController : MonoBehaviour {

	/// <summary>
	/// Current shared rate. Both tweens start from it, so a fade that is reversed midway carries on
	/// from the level already reached.
	/// </summary>
	private float NowAlphaLate;
	private float[] SRersAlpha;
	private float[] MRersAlpha;
	[SerializeField]private SpriteRenderer[] SRers= new SpriteRenderer[0];//描画に参加しているすべてのスプライトレンダラーを入れる
	[SerializeField]private MeshRenderer[] MRers= new MeshRenderer[0];//描画に参加しているすべてのメッシュレンダラーを入れる

	void Awake () {
		//SRersとMRersのアルファ値を取得
		SRersAlpha = new float[SRers.Length];
		MRersAlpha = new float[MRers.Length];
		for (int i=0; i<SRers.Length; i++) {
			SRersAlpha[i] = SRers[i].color.a;
		}
		for (int i=0; i<MRers.Length; i++) {
			MRersAlpha[i] = MRers[i].material.GetColor("_TintColor").a;
		}
		
		UpdateAlpha(0);
		DisableSelf();
	}
	
	public void Appear(float time){
		gameObject.SetActive(true);
		iTween.Stop(gameObject);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",NowAlphaLate,
				"to",1f,
				"time",time,
				"onupdate","UpdateAlpha"
			)
		);
	}
	public void Disappear(float time){
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",NowAlphaLate,
				"to",0f,
				"time",time,
				"onupdate","UpdateAlpha",
				"oncomplete","DisableSelf"
			)
		);
	}
	private void DisableSelf(){
		gameObject.SetActive(false);
	}

	private void UpdateAlpha(float val){
		NowAlphaLate = val;
		//アルファ値に応じて各レンダラーのアルファ値を決める
		for (int i=0; i<SRers.Length; i++) {
			Color col = SRers[i].color;
			// Scaling the alpha saved in Awake keeps the original value intact. For example, a
			// starting alpha of 0.6 at rate 0.5 gives 0.3, and rate 1 restores 0.6.
			col.a = NowAlphaLate * SRersAlpha[i];
			SRers[i].color = col;
		}
		for (int i=0; i<MRers.Length; i++) {
			Color col = MRers[i].material.GetColor("_TintColor");
			col.a = NowAlphaLate * MRersAlpha[i];
			MRers[i].material.SetColor("_TintColor",col);
		}
	}

}
