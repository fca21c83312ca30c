/*
 * Drives a player unit in a shooter. Each frame it reads InputManager to move and clamp the unit,
 * turns the roll animation, decays the graze gauge and shows blinking for invincibility and
 * damage. Hits arrive through On_My_SSV_Collision_Enter and HitToEnemyBullet: a hit either spends
 * one iHP and starts timed stun, invincibility and collider shutoff, or calls Dead once iHP is 0.
 * Timed states run on Invoke/CancelInvoke pairs and name-started coroutines, so each new request
 * restarts its timer. MP is held as a whole part iMP plus a fraction fMP, which subclasses edit
 * through AddMPf, UseMPf and UseMPi.
 */
using UnityEngine;
using System.Collections;

public abstract class BasePlayerUnit : MonoBehaviour {

    [SerializeField]
    public int MaxHP = 3;
    [SerializeField]
    public int MaxMP = 1;

    [HideInInspector]
    public int iHP = 3;

    [HideInInspector]
    public int fHP = 0;

    [HideInInspector]
    public int iMP = 1;

    [HideInInspector]
    public float fMP = 0;

    /// <summary>
    /// Size of the fHP gauge; AddHP turns each full 1000 into one iHP while iHP is below MaxHP-1.
    /// </summary>
    public int MaximumfHP = 1000;

    // 耐久ゲージ割合 glazeParcent 0~1.0000000
    public float GlazeLv3Line = 0.666666f;
    /// <summary>
    /// At or above GlazeLv3Line the shot tier is 2 and the option glow is orange-red; at or above
    /// GlazeLv2Line the tier is 1. On Easy, GlazeLv2Line is also the gauge floor.
    /// </summary>
    public float GlazeLv2Line = 0.333333f;

    /// <summary>
    /// Total MP as one number: iMP 1 and fMP 0.3 give 1.3. The subclass compares it with MPUsage
    /// before playing the charge-ready sound.
    /// </summary>
    public float MP { get { return fMP + iMP; } }

    [SerializeField]
    private float GlazeGaugeDecreaseSpeed = 1f;
    [SerializeField]
    private float GlazeGaugeIncreaseRate = 0.3f;

    /// <summary>
    /// MP cost of one charged shot, passed to UseMPf.
    /// </summary>
    public float MPUsage = 0.3f;

    /// <summary>
    /// Set by the subclass, which keeps it between 0 and 1, and copied to the charge gauge every
    /// Update.
    /// </summary>
    protected float Charge = 0;
    /// <summary>
    /// Graze gauge running from BottomGlazeRate to 1. Glaze raises it, GrazeLateUpdate lowers it
    /// each frame, and GrazeChecker reads it to colour its effects.
    /// </summary>
    [HideInInspector]
    public float GlazeRate = 0;

    public float Speed = 0;
    public float LowSpeed = 0;

    protected bool IsInvincible = false;

    protected My_SSV_Collider SSVCollider;
    protected My_SSV_Collider GlazeSSVCollider;

    [SerializeField]
    private GameObject DeadEffect;

    /// <summary>
    /// Local gates. EnableMove and EnableFire also require the STGManager flags, so either side can
    /// block the unit.
    /// </summary>
    private bool MoveEnable = true;
    private bool ShootEnable = true;

    //　プレイヤーの動作を管理する変数
    // MasterManagerが動作できるならtrue
    private bool EnableUpdate = false;
    // 移動制限してもいいならtrue
    private bool EnableMoveRegulation = false;
    // ダメージ受けたらtrue
    private bool IsGettingDamage = false;

    // MPゲージ管理部分
    private ChargeGaugeController CGController;

    // プレイヤのアニメーション管理部分
    private PlayerSpriteAnimator m_PSA;
    private SpriteRenderer SRer;
    private float CurrenAnimeTime = 0.0f;
    private int CurrentAnimeStatus = 0;
    private int BeforeMVdirection = 0;
    [SerializeField]
    private PlayerCenterController PCC;
    private bool BeforeSlowDowning = false;

    /// <summary>
    /// Seconds left on the running invincibility coroutine, or 0 when none runs.
    /// </summary>
    private float InvincibleTime = 0;

    [SerializeField]
    private SpriteRenderer[] OptionBloomSRerAry;

    // Easyなら耐久ゲージの下限はGlazeLv2Line  それいがいは0
    private float BottomGlazeRate = 0;

    /// <summary>
    /// Places the unit low on the screen with iHP and iMP one below their maxima (MaxHP 3 gives iHP
    /// 2) and fMP 0.3. The unit stays frozen and invincible until the entrance in Start ends.
    /// </summary>
    protected virtual void Awake()
    {
        SSVCollider = GetComponent<My_SSV_Collider>();

        iHP = MaxHP - 1;
        iMP = MaxMP - 1;
        fHP = 0;
        fMP = 0.3f;

        transform.position = new Vector3(0, -6.3f);

        IsInvincible = true;
        MoveEnable = false;
        ShootEnable = false;

        EnableMoveRegulation = false;

        // Update calls CGController every frame, so the unit needs a ChargeGaugeController among
        // its children.
        CGController = GetComponentInChildren<ChargeGaugeController>();

        // If several children carry the GlazeObject tag, the last one found is kept; with none,
        // GlazeSSVCollider stays null.
        foreach (Transform child in transform) {
            if (child.CompareTag("GlazeObject")) {
                GlazeSSVCollider = child.gameObject.GetComponent<My_SSV_Collider>();
            }
        }

        // Difficulty overrides the serialized GlazeGaugeIncreaseRate. On Easy one graze fills the
        // gauge, and the gauge never drops below GlazeLv2Line.
        switch(GameMaster.GameDifficulty){
        case GameMaster.eDifficulty.Easy:
            BottomGlazeRate = GlazeLv2Line;
            GlazeGaugeIncreaseRate = 1f;
            break;
        default:
            BottomGlazeRate = 0f;
            GlazeGaugeIncreaseRate = 0.3f;
            break;
        }
    }

    protected virtual void Start()
    {
        UIManager.UpdateHPGaugeScore(fHP, MaximumfHP);

        // Slides the unit up 2.5 units over 1 second, from y -6.3 to -3.8. invMoveStart returns
        // control at the same 1 second mark, and the 3 second invincibility outlasts the entrance.
        iTween.MoveAdd(this.gameObject, iTween.Hash(
            "y", 2.5f,
            "time", 1f, // iTween速度と実行時間を利用して計算
            "easetype", iTween.EaseType.easeOutSine
        ));

        Invoke("invMoveStart", 1f);
        SetInvincibleWithTime(3f);
    }

    /// <summary>
    /// Stores the animator and its renderer. AnimeGo, both blinking methods and Dead dereference
    /// them, so this has to run before the first Update.
    /// </summary>
    private void setPlayerSpriteAnimator(PlayerSpriteAnimator PSA)
    {
        m_PSA = PSA;
        SRer = PSA.SRer;
    }

    // 衝撃系は　SetStopMovingWithTime()を使うこと（弾を消すときに　Invoke("invMoveStart", 1f);との関数バッティングの可能性）
    // 移動不可状態から、直接動けるようにするとき呼ぶ
    private void invMoveStart()
    {
        MoveEnable = true;
        ShootEnable = true;

        // Clamping starts only here, so it does not act while the entrance tween runs.
        EnableMoveRegulation = true;
    }

    protected virtual void Update()
    {
        // Move runs before MoveRegulation so the clamp applies to this frame's step. The graze
        // decay, gauge and blinking keep updating while paused.
        if(EnableMove() && (! STGManager.IsPausing))
            Move();
        if(! STGManager.IsPausing)
            RollAndSlow();

        if(EnableMoveRegulation)
            MoveRegulation();

        GrazeLateUpdate();

        CGController.SetGaugeValue(Charge);

        // InvincibleBlinking writes only RGB and DamageBlinking writes only alpha. Each reads the
        // current colour first, so both effects can show at once.
        InvincibleBlinking();
        DamageBlinking();
    }

    /**
    *   移動制御
    */
    protected void Move()
    {
        float x = 0;
        float y = 0;

        // Opposite keys cancel to 0 on each axis.
        if(InputManager.KeyInputStatus.LEFT && InputManager.KeyInputStatus.RIGHT){
            x = 0;
        } else if(InputManager.KeyInputStatus.LEFT){
            x = -1;
        } else if(InputManager.KeyInputStatus.RIGHT) {
            x = 1;
        }

        if(InputManager.KeyInputStatus.UP && InputManager.KeyInputStatus.DOWN){
            y = 0;
        } else if(InputManager.KeyInputStatus.DOWN){
            y = -1;
        } else if(InputManager.KeyInputStatus.UP) {
            y = 1;
        }

        Vector2 MoveVet = new Vector2(x, y);
        // Normalizing keeps diagonals at the same speed: up plus right becomes about (0.707,
        // 0.707) before scaling.
        MoveVet = MoveVet.normalized;
        // Holding Key2 moves at LowSpeed instead of Speed. Scaling by GameMaster.dt makes both
        // values per second.
        if(InputManager.KeyInputStatus.Key2) MoveVet *= LowSpeed * GameMaster.dt;
        else MoveVet *= Speed * GameMaster.dt;

        transform.Translate(MoveVet.x, MoveVet.y, 0, Space.Self);
    }

    /**
    *   一定方向を向いたとき回りながらアニメーションを変更
    */
    private void RollAndSlow() {
        // PCC.EnableCenter is called only on the frame Key2 goes down or up, detected through
        // BeforeSlowDowning.
        if(InputManager.KeyInputStatus.Key2) {
            if(! BeforeSlowDowning)
                PCC.EnableCenter(true);

            BeforeSlowDowning = true;
        } else {
            if(BeforeSlowDowning)
                PCC.EnableCenter(false);

            BeforeSlowDowning = false;
        }

        float x = 0;

        if(InputManager.KeyInputStatus.LEFT && InputManager.KeyInputStatus.RIGHT){
            x = 0;
        } else if(InputManager.KeyInputStatus.LEFT){
            x = -1;
        } else if(InputManager.KeyInputStatus.RIGHT) {
            x = 1;
        }

        // While movement is blocked, the roll animation returns to neutral even if keys are held.
        if(! EnableMove())
            x = 0;

        // A new AnimeGo starts only when the direction changes. StopCoroutine by name can stop the
        // earlier run because that run was also started by name.
        if (x < -0.5f)
        {
            if(BeforeMVdirection != -1)
            {
                StopCoroutine("AnimeGo");
                StartCoroutine("AnimeGo", -1);
            }
            BeforeMVdirection = -1;
        }
        else if (x > 0.5f)
        {
            if(BeforeMVdirection != 1)
            {
                StopCoroutine("AnimeGo");
                StartCoroutine("AnimeGo", 1);
            }
            BeforeMVdirection = 1;
        }
        else
        {
            if(BeforeMVdirection != 0)
            {
                StopCoroutine("AnimeGo");
                StartCoroutine("AnimeGo", 0);
            }
            BeforeMVdirection = 0;
        }
    }

    /// <summary>
    /// Steps CurrentAnimeStatus one unit at a time toward 0, 4 or -4 and passes each value to
    /// m_PSA. Steps back toward the centre wait 1/60 s and steps outward wait 1/30 s. Going right
    /// from -4, the steps to -3, -2 and -1 wait 1/60 s each, then the steps to 0 through 4 wait
    /// 1/30 s each.
    /// </summary>
    private IEnumerator AnimeGo(int val)
    {
        if(val == 0)
        {
            while(CurrentAnimeStatus != 0)
            {
                if(CurrentAnimeStatus < 0) CurrentAnimeStatus++;
                else CurrentAnimeStatus--;

                m_PSA.SetAnimeStatus(CurrentAnimeStatus);

                yield return new WaitForSeconds(1f / 60f);
            }
        }
        else if(val == 1)
        {
            while(CurrentAnimeStatus != 4)
            {
                CurrentAnimeStatus++;
                m_PSA.SetAnimeStatus(CurrentAnimeStatus);

                if(CurrentAnimeStatus < 0)
                    yield return new WaitForSeconds(1f / 60f);
                else
                    yield return new WaitForSeconds(1f / 30f);
            }
        }
        else if(val == -1)
        {
            while(CurrentAnimeStatus != -4)
            {
                CurrentAnimeStatus--;
                m_PSA.SetAnimeStatus(CurrentAnimeStatus);

                if(CurrentAnimeStatus > 0)
                    yield return new WaitForSeconds(1f / 60f);
                else
                    yield return new WaitForSeconds(1f / 30f);
            }
        }
    }

    /**
    *   移動制限
    */
    protected void MoveRegulation()
    {
        // Clamps each axis separately to the STGManager field bounds, so a corner overshoot is
        // corrected on both axes.
        if (transform.position.x > STGManager.myRightField)
        {
            transform.position = new Vector3(STGManager.myRightField, transform.position.y, transform.position.z);
        }
        if (transform.position.x < STGManager.myLeftField)
        {
            transform.position = new Vector3(STGManager.myLeftField, transform.position.y, transform.position.z);
        }
        if (transform.position.y > STGManager.myTopField)
        {
            transform.position = new Vector3(transform.position.x, STGManager.myTopField, transform.position.z);
        }
        if (transform.position.y < STGManager.myBottomField)
        {
            transform.position = new Vector3(transform.position.x, STGManager.myBottomField, transform.position.z);
        }
    }

    /**
    *   Timeだけ無敵になる関数
    */
    public void SetInvincibleWithTime(float time)
    {
        // Only a longer request restarts the timer, so a shorter one never cuts existing
        // invincibility. With 2.8 s left, the 2.5 s call from a hit is ignored.
        if(time > InvincibleTime) {
            IsInvincible = true;

            StopCoroutine("InvInvincibleThread");
            StartCoroutine("InvInvincibleThread", time);
        }
    }

    private IEnumerator InvInvincibleThread(float time)
    {
        // Counts down by GameMaster.dt once per frame rather than by real time, then clears
        // IsInvincible.
        InvincibleTime = time;

        while(InvincibleTime > 0) {
            InvincibleTime -= GameMaster.dt;
            yield return null;
        }

        InvincibleTime = 0;
        IsInvincible = false;
    }

    /**
    *   動けなくする関数
    */
    public void SetStopMovingWithTime(float time)
    {
        // Cancelling first makes repeated calls restart the stun instead of stacking timers.
        // IsGettingDamage drives DamageBlinking until InvMoving runs.
        CancelInvoke("InvMoving");

        MoveEnable = false;
        IsGettingDamage = true;
        Invoke("InvMoving", time);
    }

    /// <summary>
    /// Ends the stun and grants MP by difficulty: 1.5 on Easy, 1 on Normal and 0.5 otherwise, with
    /// AddMPf capping the total at MaxMP.
    /// </summary>
    private void InvMoving()
    {
        IsGettingDamage = false;
        MoveEnable = true;
            
        switch(GameMaster.GameDifficulty) {
        case GameMaster.eDifficulty.Easy:
            AddMPf(1.5f);
            break;
        case GameMaster.eDifficulty.Normal:
            AddMPf(1f);
            break;
        default:
            AddMPf(0.5f);
            break;
        }
    }

    /**
    *   撃てなくする関数
    */
    public void SetStopShootingWithTime(float time)
    {
        // Uses the same restart pattern as the stun: a new call replaces the pending InvShooting.
        CancelInvoke("InvShooting");

        ShootEnable = false;

        Invoke("InvShooting", time);
    }

    private void InvShooting()
    {
        ShootEnable = true;
    }

    /**
    *   当たり判定を無効化する
    */
    public void SetTransparencyWithTime(float time)
    {
        // Turns off both the body collider and the graze collider, so during the window the unit
        // neither takes hits nor grazes.
        CancelInvoke("InvTransparency");

        GlazeSSVCollider.CollideEnabled = false;
        SSVCollider.CollideEnabled = false;

        Invoke("InvTransparency", time);
    }

    /**
    *   当たり判定を有効化する
    */
    private void InvTransparency()
    {
        GlazeSSVCollider.CollideEnabled = true;
        SSVCollider.CollideEnabled = true;
    }

    /**
    *   弾を消す
    */
    private void ClearBullets()
    {
        STGManager.DeleteAllBulletTime(0.5f);
    }

    public virtual void HitToEnemyBullet()
    {
        // Either the unit's own invincibility or the config flag makes the hit do nothing.
        if(! IsInvincible && ! GameMaster.gameConfig.IsInvincible) {
            // With iHP above 0, the hit costs one iHP; at 0 the unit dies. With MaxHP 3 the unit
            // starts at iHP 2, so the third hit calls Dead.
            if(iHP > 0) {
                ScoreManager.LostFinalRate();
                if(! GameMaster.gameConfig.InfinityLife)
                    iHP--;
                // AddHP(0) refreshes the HP gauge UI; a gauge that was full at the cap also becomes
                // the life just lost (Increment_iHP) and restarts from 0.
                AddHP(0);
                // The 2.5 s invincibility outlasts the 0.8 s stun, the collider shutoff and the
                // bullet clear.
                SetInvincibleWithTime(2.5f);

                SetStopMovingWithTime(0.8f); // パラメータは被弾硬直の時間
                SetStopShootingWithTime(0.8f);
                SetTransparencyWithTime(0.8f);
                // Bullets are cleared when the stun ends, at the moment movement returns.
                Invoke("ClearBullets", 0.8f);

                // Knockback of length 1.5 in a random direction drawn from the square -1 to 1 on
                // each axis, tweened over the stun time.
                Vector2 MvVec = new Vector2(1f - Random.value * 2, 1f - Random.value * 2);
                MvVec = MvVec.normalized * 1.5f;

                iTween.MoveAdd(gameObject, iTween.Hash(
                    "x", MvVec.x,
                    "y", MvVec.y,
                    "time", 0.8f,
                    "easetype", iTween.EaseType.easeOutCubic
                ));

                STGManager.ShakeCamera(0.07f, 0.02f, 0.8f, ShakeOrder.easeType.OutSine, true);
                AudioManager.PlaySound("PlayerDamage");
            }
            else
            {
                AudioManager.PlaySound("PlayerDead");
                // Blocks further hits and input while Dead runs.
                IsInvincible = true;

			    MoveEnable = false;
			    ShootEnable = false;

                GlazeSSVCollider.CollideEnabled = false;
                SSVCollider.CollideEnabled = false;

                Dead(); // 残機なし
            }
        }
    }

    // MP増加
    protected void AddMPi()
    {
    }

    /// <summary>
    /// Adds MP, carrying fMP into iMP, stopping at MaxMP and then zeroing fMP. Example: MaxMP 1,
    /// iMP 0, fMP 0.3, value 1.5. The sum 1.8 carries one unit into iMP, which reaches the cap, so
    /// fMP becomes 0 and MP is 1. A negative value borrows from iMP until fMP is above 0 or iMP is
    /// 0; a value of 0 changes nothing.
    /// </summary>
    protected void AddMPf(float value)
    {
        if(value > 0) {
            value += fMP;
            while(value >= 1) {
                if(iMP == MaxMP) break;
                value--;
                iMP++;
            }

            fMP = value;

            if(iMP == MaxMP) {
               fMP = 0; 
            }
        } else if(value < 0) {
            fMP += value;

            while(fMP <= 0){
                if(iMP == 0) {
                    fMP = 0;
                    break;
                }
                fMP += 1;
                iMP--;
            }
        }
    }

    // MP消費
    protected bool UseMPf(float value)
    {
        // With InfinityMagic the cost becomes 0, so the first branch accepts it and spends
        // nothing.
        if(GameMaster.gameConfig.InfinityMagic) value = 0;

        // Works on a copy of iMP so a failed purchase changes nothing. Example: iMP 3, fMP 0.2,
        // value 1.5. One unit is broken (2) and nl becomes 1.3; the loop takes another unit (1, nl
        // 0.3). The result is iMP 1 and fMP 0.7, which equals 3.2 minus 1.5.
        float nl = value;
        int rambda_iMP = iMP;

        if(fMP >= value) {
            fMP -= value;

            return true;
        }
        else {
            if(rambda_iMP <= 0)
                return false;

            rambda_iMP--;

            nl -= fMP;
            while(nl >= 1) {
                rambda_iMP--;
                nl--;

                if(rambda_iMP < 0) {
                    return false;
                }

            }
            iMP = rambda_iMP;
            fMP = 1 - nl;

            return true;
        }
    }

    /// <summary>
    /// Spends one whole iMP unit and ignores fMP. With InfinityMagic it still requires iMP of at
    /// least 1 but spends nothing.
    /// </summary>
    protected bool UseMPi()
    {
        if(iMP >= 1){
            if(! GameMaster.gameConfig.InfinityMagic) iMP--;
            return true;
        }
        return false;
    }

    /**
    *  iHPが最大に達していたら、ストックせず耐久値を満タンにする
    */
    public virtual void AddHP(int value)
    {
        // Overflow past MaximumfHP becomes one iHP and the rest carries over: fHP 900 plus 250
        // gives 1150, so iHP rises and fHP becomes 150. At iHP MaxHP-1 the gauge is pinned at full
        // and the excess is dropped.
        fHP += value;
        if(fHP >= MaximumfHP) {
            if(iHP == MaxHP-1) {
                fHP =  MaximumfHP;
            }
            else{
                Increment_iHP();
                fHP = fHP - MaximumfHP;
            }
        }
        UIManager.UpdateHPGaugeScore(fHP, MaximumfHP);
    }

    /// <summary>
    /// Stops at MaxHP-1, the same ceiling Awake starts from. GetHP plays only when iHP actually
    /// rises.
    /// </summary>
    protected void Increment_iHP() {
        if(iHP < MaxHP-1) {
            iHP++;
            AudioManager.PlaySound("GetHP");
        }
    }

    /// <summary>
    /// Gives one iHP directly, or fills the fHP gauge when iHP is already at MaxHP-1. The sound
    /// plays in both cases.
    /// </summary>
    public void getBigHPItem()
    {
        if(iHP < MaxHP-1){
            iHP++;
        }
        else {
            fHP = MaximumfHP;
        }
        AudioManager.PlaySound("GetHP");
        UIManager.UpdateHPGaugeScore(fHP, MaximumfHP);
    }

    /// <summary>
    /// Hides every child and the sprite, spawns DeadEffect at the current position, notifies
    /// STGManager, then destroys the unit.
    /// </summary>
    public virtual void Dead()
    {
        //子プレハブのスプライトを消す
        for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild( i ).gameObject.SetActive(false);
		}
        SRer.enabled = false;

        Instantiate(DeadEffect, transform.position, Quaternion.identity);
        STGManager.PlayerIsDead();

        Destroy(gameObject);
    }

    /// <summary>
    /// Both checks need the STGManager global flag as well as the unit's local flag.
    /// </summary>
    protected bool EnableFire()
    {
        return STGManager.PlayerFireEnabled && ShootEnable;
    }

    protected bool EnableMove()
    {
        return STGManager.PlayerMoveEnabled && MoveEnable;
    }

    void Glaze()
    {
        // At or below the floor a graze counts double. On Normal from 0, one graze gives 0.6, the
        // next 0.9, and the next is capped at 1. On Easy from the floor 0.333333, one graze passes
        // 1 and is capped.
        if(GlazeRate <= BottomGlazeRate) {
            GlazeRate += GlazeGaugeIncreaseRate * 2;
        } else {
            GlazeRate += GlazeGaugeIncreaseRate;
        }

        if (GlazeRate > 1)
        {
            GlazeRate = 1;
        }
    }

    private void GrazeLateUpdate() {
        // Decays by GlazeGaugeDecreaseSpeed per second and never goes below BottomGlazeRate. At
        // the default of 1, a full gauge on Normal empties in about 1 second.
        if(GlazeRate > BottomGlazeRate)
            GlazeRate -= GameMaster.dt * GlazeGaugeDecreaseSpeed;
        if(GlazeRate < BottomGlazeRate)
            GlazeRate = BottomGlazeRate;

        // The option glow shows the tier: orange-red at Lv3, green at Lv2 and blue below.
        if(GlazeRate >= GlazeLv3Line)
            UpdateOptionBloomColors(new Color(1f, 0.14509805f, 0f));
        else if(GlazeRate >= GlazeLv2Line)
            UpdateOptionBloomColors(new Color(52f/255, 1f, 0f));
        else
            UpdateOptionBloomColors(new Color(0f, 62f/255, 1f));
    }

    private void UpdateOptionBloomColors(Color c) {
        foreach(SpriteRenderer sr in OptionBloomSRerAry) {
            sr.color = c;
        }
    }

    private void InvincibleBlinking()
    {
        Color c = SRer.color;

        if(IsInvincible){
            // Tints the sprite bluish-gray for the first half of every 0.1 s of
            // GameMaster.NowFrameTime, giving 10 blinks per second.
            if(GameMaster.NowFrameTime % 0.1f < 0.05f) {
                c.r = 0.5f;
                c.g = 0.5f;
                c.b = 0.8f;
            } else {
                c.r = 1f;
                c.g = 1f;
                c.b = 1f;
            }
            
        } else {
            c.r = 1f;
            c.g = 1f;
            c.b = 1f;
        }

        SRer.color = c;
    }

    private void DamageBlinking()
    {
        Color c = SRer.color;

        if(IsGettingDamage){
            if(GameMaster.NowFrameTime % 0.1f < 0.05f) {
                // Alpha drops to 0.4 on the same 0.05 s half-cycle as the invincibility blink.
                c.a = 0.4f;
            } else {
                c.a = 1f;
            }
            
        } else {
            c.a = 1f;
        }

        SRer.color = c;
    }

    /// <summary>
    /// Any collision on the unit's own collider is treated as an enemy bullet hit.
    /// </summary>
    protected virtual void On_My_SSV_Collision_Enter(SSV_Collide_Information ColInfo)
    {
        HitToEnemyBullet();
    }
}
