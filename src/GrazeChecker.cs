/*
 * Turns bullet contacts with a graze collider into grazes. Each ShotA bullet counts once: it
 * raises the player's graze gauge through SendMessage and spawns a coloured graze effect with a
 * sound.
 */
using UnityEngine;

public class GrazeChecker : MonoBehaviour {

    private BasePlayerUnit BPU = null;

	// Use this for initialization
	void Start () {
        if(STGManager.Player)
            BPU = STGManager.Player.GetComponent<BasePlayerUnit>();

        if(BPU == null){
            Debug.LogError("GlazeChecker : BPU is NULL!!");
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    // 発射した弾丸の攻撃判定に組み込まれてるコライダーに当たると呼ばれます
	private void On_My_SSV_Collision_Enter(SSV_Collide_Information ColInfo)
    {
        ShotA shotA = ColInfo.SSV_Collider.gameObject.GetComponent<ShotA>();

        // Once IsGlazed is set, later contacts from the same bullet do nothing.
        if(! shotA.IsGlazed) {
            if(STGManager.Player) {
                STGManager.Player.SendMessage("Glaze");

                shotA.IsGlazed = true;

                GameObject ins = InstanceManager.InstantiatePrefab(PrefabCarrier.GetInstance().GlazeEffect, shotA.gameObject.transform.position, Quaternion.identity);

                GlazeEffectController GEC = ins.GetComponent<GlazeEffectController>();

                GEC.SetAngle(Random.Range(0, 360f));

                // The colour is read after SendMessage has already run Glaze, so it reflects the
                // raised gauge: exactly 1 gives orange, Lv3 yellow, Lv2 green and anything lower
                // blue.
                BPU = STGManager.Player.GetComponent<BasePlayerUnit>();
                if(BPU.GlazeRate == 1) {
                    GEC.SetColor(new Color(1f, 0.4f, 0.2f));
                } else if(BPU.GlazeRate >= BPU.GlazeLv3Line) {
                    GEC.SetColor(Color.yellow);
                } else if(BPU.GlazeRate >= BPU.GlazeLv2Line) {
                    GEC.SetColor(Color.green);
                } else {
                    GEC.SetColor(new Color(0.1f, 0.2f, 1f));
                }

                GEC.ReStart();

                AudioManager.PlaySound("Glaze");
            }
        }
    }
}
