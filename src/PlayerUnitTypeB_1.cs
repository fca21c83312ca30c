/*
 * Adds three Key-driven attacks to BasePlayerUnit. Pressing Key1 starts a three-shot burst paced
 * by ShootTimeUpdate. Holding Key1 fills Charge, and releasing it at full charge throws a
 * boomerang through BoomerangManager for MPUsage MP. Key3 spends one whole MP unit on BombThread,
 * a timed run of effects and damage spheres that blocks shooting and charging while it plays. Shot
 * and boomerang strength follow the graze tier taken from GlazeRate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
*   ブーメランタイプ　Dark Magician1
*/
public class PlayerUnitTypeB_1 : BasePlayerUnit {

    public GameObject[] BulletPrefab;

    private BoomerangManager BoomerangManager;

    private Animator anim;

    public GameObject[] ShootImpact;

    [SerializeField]
    private GameObject SlashEffectPrefab;
    [SerializeField]
    private GameObject CutInPrefab;

    private bool BombUsing = false;
    private bool BoomerangWait = false;

    private bool BombShotStop = false;
    private bool BombChargeStop = false;
    private bool ChargeSE = false;
    private bool ChargeHalf = false;

    private float ShootTimeCounter = 0;
    private float ShootTimeSpan = 0.13f; // Shot01を発射する遅延　今は0.13秒の遅延で発射
    private bool IsShooting = false;

    [SerializeField]
    private GameObject BradeEffectPrefab;

    private int Shoot1Num = 0; // Shoot1()を呼ぶる回数。上限は3回

    protected override void Awake()
    {
        base.Awake();

        // The boomerang release needs a direct child named BoomerangManager.
        for (int i = 0; i < transform.childCount; i++)
		{
	        switch(transform.GetChild( i ).name) {
            case "BoomerangManager":
                BoomerangManager = transform.GetChild(i).gameObject.GetComponent<BoomerangManager>();
                break;
	        }
		}
    }

    protected override void Start()
    {
        base.Start();
        anim = GetComponent<Animator>();
    }

	/// <summary>
	/// FireExec runs before ShootTimeUpdate, so a burst started this frame fires its first shot at
	/// once. ShootTimeUpdate is not gated on pause.
	/// </summary>
	protected override void Update () {
        base.Update();

        if(! STGManager.IsPausing)
            FireExec();

        ShootTimeUpdate();
	}

    protected void FireExec()
    {
        // UseMPi comes last, so MP is spent only when the bomb can actually start.
        if(!BombUsing && EnableFire() && InputManager.KeyInputDown.Key3 && UseMPi()){
            Instantiate(CutInPrefab);
            StartCoroutine(BombThread());
            BombUsing = true;
        }

        // A repeated press during a burst resets its count instead of starting a second timer.
        if(! BombShotStop && EnableFire() && InputManager.KeyInputDown.Key1){
            updateShooting();
        }

	    // The release check must come before the charging block, which resets Charge on the same
	    // frame once Key1 is no longer held.
	    if(EnableFire() && InputManager.KeyInputUp.Key1 && Charge >= 1 && UseMPf(MPUsage)){
            BoomerangWait = true;
            int shootType;
            if(GlazeRate >= GlazeLv3Line){
                shootType = 2;
            }
            else if(GlazeRate >= GlazeLv2Line) {
                shootType = 1;
            }
            else {
                shootType = 0;
            }

            AudioManager.PlaySound("Boomerang");
            BoomerangManager.Shoot(shootType);
            // BoomerangWait blocks charging for 0.4 s after a throw.
            Invoke("BoomerangWaitOff", 0.4f);
        }

        if(! BombChargeStop && ! BoomerangWait && EnableFire() && InputManager.KeyInputStatus.Key1){
            // Charge rises by 1.5 per second: it reaches 0.5 after about 0.33 s and the full 1
            // after about 0.67 s.
            Charge += GameMaster.dt * 1.5f;
        }
        else {
            // Stops the half-charge sound only if it was started, then rearms both sound cues.
            if(! ChargeHalf)
                AudioManager.StopSound("ChargeHalf", 0.1f);
            Charge = 0;
            ChargeSE = true;
            ChargeHalf = true;
        }

        if(Charge > 0.5f && ChargeHalf) {
            AudioManager.PlaySound("ChargeHalf");
            ChargeHalf = false;
        }
        
        if(Charge > 1f) {
            // ChargeSet plays once per charge, and only when MP covers MPUsage.
            if(ChargeSE && MP >= MPUsage) {
                AudioManager.PlaySound("ChargeSet");
                AudioManager.StopSound("ChargeHalf", 0.1f);
                ChargeSE = false;
            }
            Charge = 1;
        }
	}

    private void BoomerangWaitOff()
    {
        BoomerangWait = false;
    }

    private void updateShooting()
    {
        if (IsShooting)
        {
            // Resetting the count gives the current burst three more shots.
            Shoot1Num = 0;
        }
        else {
            IsShooting = true;
            // A counter of 0 lets ShootTimeUpdate fire on this same frame.
            ShootTimeCounter = 0;
        }
    }

    /**
    *   Shot1を呼べる回数を越えたらtrue(投げれない)
    */
    private bool StopShoot1Exec()
    {
        // The fourth call ends the burst. With ShootTimeSpan 0.13, shots go out near 0, 0.13 and
        // 0.26 s, and the call at 0.39 s stops the burst.
        if (Shoot1Num >= 3)
        {
            IsShooting = false;
            Shoot1Num = 0;
            return true;
        }
        return false;
    }

    /**
    *   Shootメソッドを呼出に使用
    */
    private void ShootTimeUpdate()
    {
        if (IsShooting)
        {
            if (ShootTimeCounter <= 0)
            {
                Shoot1();
                // Adding the span to the leftover counter keeps the spacing even when frames
                // overshoot.
                ShootTimeCounter += ShootTimeSpan;
            }

            ShootTimeCounter -= GameMaster.dt;
        }
    }

    /**
    *   通常ショット撃つ
    */
    private void Shoot1() {
        if (StopShoot1Exec())
            return;
        Shoot1Num++;
        int shootType;
        if(GlazeRate >= GlazeLv3Line){
            shootType = 2;
        }
        else if(GlazeRate >= GlazeLv2Line) {
            shootType = 1;
        }
        else {
            shootType = 0;
        }

        anim.SetTrigger("Shoot");

        // ShootImpact and BulletPrefab are indexed by tier, so each needs at least three entries.
        GameObject shootImpIns = Instantiate(ShootImpact[shootType], transform.position, transform.rotation) as GameObject;
        shootImpIns.transform.Translate(0, 0.9f, 0);
        shootImpIns.transform.Rotate(Vector3.right*110);

        GameObject ins = Instantiate(BulletPrefab[shootType], transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
        ins.GetComponent<BasePlayerShot>().speed = 50;
        ins.GetComponent<BasePlayerShot>().angle = 90;
        AudioManager.PlaySound("Shoot2");
    }

    /**
    *   ボム用スレッド
    */
    private IEnumerator BombThread()
    {
        // At 0 s the bomb starts invincibility, clears bullets and darkens the background. At 0.2
        // s charging is allowed again and the first blade appears. At 0.4 s come the second blade,
        // a slash and a damage sphere, and at 0.6 s a second slash and sphere. At 1.1 s shooting
        // returns and the background clears, all within the 1.7 s invincibility.
        AudioManager.PlaySound("ThunderSparkCharge");

        SetInvincibleWithTime(1.7f);
        BombShotStop = true;
        BombChargeStop = true;
        STGManager.TransBackBlackAlpha(0.77f, 0.5f);
        STGManager.DeleteAllBulletTime(0.4f);
        STGManager.ShakeCamera(0.05f, 0.05f, 1f, ShakeOrder.easeType.OutSine);
        STGManager.EnemyDestroy(null, 0);

        yield return new WaitForSeconds(0.2f);
        BombChargeStop = false;

        GameObject BradeIns = Instantiate(BradeEffectPrefab, transform.position + Vector3.forward, Quaternion.Euler(0, 0, 0)) as GameObject;
        BradeIns.transform.parent = this.transform;

        yield return new WaitForSeconds(0.2f);
        BradeIns = Instantiate(BradeEffectPrefab, transform.position + Vector3.forward, Quaternion.Euler(0, 180, 0)) as GameObject;
        BradeIns.transform.parent = this.transform;
        
        AudioManager.StopSound("ThunderSparkCharge", 0.3f);
        AudioManager.PlaySound("Slash");

        GameObject ins = Instantiate(SlashEffectPrefab) as GameObject;
        ins.transform.position = transform.position + new Vector3(-1.5f, 2.1f);

        STGManager.ShakeCamera(0.7f, 0.1f, 0.2f, ShakeOrder.easeType.InSine, true);

        // Three circles of radius 2.5: one centred and two offset 1.5 to the left and right,
        // placed 1 unit above the unit. The same list serves both strikes, each dealing 9000.
        My_SSV_Collider.Info[] InfoList = new My_SSV_Collider.Info[3];
        InfoList[0] = new My_SSV_Collider.Info();
        InfoList[0].Center = new Vector2(0, 0);
        InfoList[0].Radius = 2.5f;

        InfoList[1] = new My_SSV_Collider.Info();
        InfoList[1].Center = new Vector2(1.5f, -0.3f);
        InfoList[1].Radius = 2.5f;

        InfoList[2] = new My_SSV_Collider.Info();
        InfoList[2].Center = new Vector2(-1.5f, -0.3f);
        InfoList[2].Radius = 2.5f;


        DamageSphereFactory.CreateDamageSphere(transform.position + Vector3.up * 1, InfoList, 9000, STGManager.eEDamageType.BOMB_1);

        yield return new WaitForSeconds(0.2f);
        AudioManager.PlaySound("Slash");

        ins = Instantiate(SlashEffectPrefab) as GameObject;
        ins.transform.position = transform.position + new Vector3(-1.5f, 2.1f);

        STGManager.ShakeCamera(0.7f, 0.1f, 0.3f, ShakeOrder.easeType.InSine, true);
        DamageSphereFactory.CreateDamageSphere(transform.position + Vector3.up * 1, InfoList, 9000, STGManager.eEDamageType.BOMB_1);

        yield return new WaitForSeconds(0.5f);
        BombShotStop = false;
        STGManager.TransBackBlackAlpha(0, 0.4f);
        // BombUsing clears last, so a new bomb cannot start until the background fade has begun.
        BombUsing = false;
    }
}
