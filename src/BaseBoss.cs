/*
 * Base for boss enemies: Awake spawns the boss's effect objects and parents them to it, and Start
 * begins a timed sprite animation and puts the effects in their normal state. A sprite status is
 * either set at once or queued with a delay that Update counts down, which lets Move show a moving
 * pose and return to standing when the move ends. Subclasses get helpers for switching between
 * normal and spell-attack effects, a death sequence, bomb damage scaled by difficulty, final-score
 * handling and end-of-attack cleanup.
 */
using System.Collections;

using UnityEngine;

public class BaseBoss : BaseEnemy
{
    /// <summary>
    /// Seconds between UpdateDotAnimation calls; 7/60 is about 0.117 seconds, seven frames at 60
    /// frames per second.
    /// </summary>
    [SerializeField]
    private float SpriteAnimationSpan = ( 7 / 60f );

    [SerializeField]
    private Sprites BossSprite;

    /// <summary>
    /// Added through ScoreManager.AddScoreWithFinalRate when GetFinalScore runs at the end of
    /// DeadThread.
    /// </summary>
    [SerializeField]
    protected int FinalScore = 30;

    [SerializeField]
    private GameObject DistortionGeneratorPrefab;

    [SerializeField]
    private GameObject BlackAuraGeneratorPrefab;

    [SerializeField]
    private GameObject RedAuraEffectPrefab;

    [SerializeField]
    private GameObject RedSpellEffectPrefab;

    [SerializeField]
    private GameObject BlueSpellEffectPrefab;

    [SerializeField]
    private GameObject MagicCirclePrefab;

    [SerializeField]
    private GameObject MagicRingPrefab;

    [SerializeField]
    private GameObject ChargePrefab;

    protected ParticleSystem DistortionGenerator;
    protected ParticleSystem BlackAuraGenerator;

    protected SpellEffectController RedAuraEffectController;
    protected SpellEffectController RedSpellEffectController;
    protected SpellEffectController BlueSpellEffectController;

    protected BossMagicCircle MagicCircle;
    protected MagicRingController MagicRing;

    protected ParticleSystem ChargeParticle;

    /// <summary>
    /// Counts animation ticks; standing frames are chosen from it modulo the stand array length, so
    /// they loop.
    /// </summary>
    private int m_SpriteAnimeNum = 0;

    [System.Serializable]
    private class Sprites
    {
        [SerializeField] public Sprite[] StandSpriteAry;

        [SerializeField] public Sprite MoveSpriteLeft;
        [SerializeField] public Sprite MoveSpriteRight;
    }

    /// <summary>
    /// A pending sprite status change; Update lowers time by GameMaster.dt and applies the status
    /// once time is zero or less.
    /// </summary>
    private class ChangeSpriteOrder
    {
        public float time;
        public eBossSpriteStatus SpStatus;
    }
    /// <summary>
    /// Null while no change is queued.
    /// </summary>
    private ChangeSpriteOrder CSO;

    protected eBossSpriteStatus SpriteStatus = eBossSpriteStatus.Stand;
    protected eBossSpriteDirection SpriteDirection;

    protected enum eBossSpriteStatus
    {
        Stand,
        Move,
    }

    protected enum eBossSpriteDirection
    {
        Left,
        Right,
    }

    [SerializeField]
    private GameObject CutInPrefab;

    protected enum eBossEffectStatus
    {
        Normal,
        SpellAttack,
    }


    protected BaseStageManager m_StageManager = null;

    public BaseStageManager StageManager
    {
        set
        {
            m_StageManager = value;
        }
    }

    /// <summary>
    /// Easy doubles GetMPRate, Normal multiplies it by 1.5, and Hard, Lunatic or any other
    /// difficulty leaves it unchanged; a rate of 0.4 becomes 0.8 on Easy.
    /// </summary>
    public override float GetRate_MPGet()
    {
        switch( GameMaster.GameDifficulty )
        {
        case GameMaster.eDifficulty.Easy:
            return GetMPRate * 2f;
        case GameMaster.eDifficulty.Normal:
            return GetMPRate * 1.5f;
        case GameMaster.eDifficulty.Hard:
        case GameMaster.eDifficulty.Lunatic:
        default:
            return GetMPRate;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Update bobs this renderer and UpdateDotAnimation swaps its sprite.
        SRer = GetComponentInChildren<SpriteRenderer>();

        // 歪み
        DistortionGenerator = ( Instantiate( DistortionGeneratorPrefab,
                                             transform.position,
                                             Quaternion.identity ) as GameObject ).GetComponent<ParticleSystem>();
        // Parenting makes each effect follow the boss as it moves.
        DistortionGenerator.transform.parent = transform;
        if( !GameMaster.effectOption.BossDistortion )
        {
            DistortionGenerator.enableEmission = false;
        }

        // 黒いオーラ
        BlackAuraGenerator = ( Instantiate( BlackAuraGeneratorPrefab,
                                             transform.position,
                                             Quaternion.identity ) as GameObject ).GetComponent<ParticleSystem>();
        BlackAuraGenerator.transform.parent = transform;
        // Only z is changed, after parenting, so the aura keeps the boss's x and y but sits at
        // depth 100; the other effects below get depths 15, -1 and 0 the same way.
        Vector3 v = BlackAuraGenerator.transform.position;
            v.z = 100f;
        BlackAuraGenerator.transform.position = v;
        if( !GameMaster.effectOption.BossBlackAura )
        {
            BlackAuraGenerator.enableEmission = false;
        }

        // 赤いオーラ
        RedAuraEffectController =   ( Instantiate( RedAuraEffectPrefab,
                                                    transform.position,
                                                    Quaternion.identity ) as GameObject ).GetComponent<SpellEffectController>();
        RedAuraEffectController.transform.parent = transform;
        v = RedAuraEffectController.transform.position;
            v.z = 15f;
        RedAuraEffectController.transform.position = v;
        // The red and blue effects start off; SetEffectStatus, first called in Start, turns them
        // on according to the effect options.
        RedAuraEffectController.Emit = false;

        // 赤いスペル
        RedSpellEffectController =  ( Instantiate( RedSpellEffectPrefab,
                                                    transform.position,
                                                    Quaternion.identity ) as GameObject ).GetComponent<SpellEffectController>();
        RedSpellEffectController.transform.parent = transform;
        v = RedSpellEffectController.transform.position;
            v.z = -1f;
        RedSpellEffectController.transform.position = v;
        RedSpellEffectController.Emit = false;

        // 青いスペル
        BlueSpellEffectController =  ( Instantiate( BlueSpellEffectPrefab,
                                                    transform.position,
                                                    Quaternion.identity ) as GameObject ).GetComponent<SpellEffectController>();
        BlueSpellEffectController.transform.parent = transform;
        v = BlueSpellEffectController.transform.position;
            v.z = 0f;
        BlueSpellEffectController.transform.position = v;
        BlueSpellEffectController.Emit = false;

        // 魔法陣
        MagicCircle = ( Instantiate( MagicCirclePrefab,
                                    transform.position,
                                    Quaternion.identity ) as GameObject ).GetComponent<BossMagicCircle>();
        MagicCircle.transform.parent = transform;
        v = MagicCircle.transform.position;
            v.z = 0f;
        MagicCircle.transform.position = v;
        // Circle and ring start at zero alpha, so they are hidden until the spell-attack state
        // calls AppearCircle and AppearRing.
        MagicCircle.UpdateCircleAlpha( 0f );

        // 魔法陣のリング
        MagicRing = (Instantiate(MagicRingPrefab, 
                                transform.position,
                                Quaternion.identity) as GameObject).GetComponent<MagicRingController>();
        MagicRing.transform.parent = transform;
        v = MagicRing.transform.position;
        v.z = 0f;
        MagicRing.transform.position = v;
        MagicRing.UpdateRingAlpha(0f);

        // チャージ用パーティクルのインスタンス
        ChargeParticle = ( Instantiate( ChargePrefab,
                                    transform.position,
                                    Quaternion.identity ) as GameObject ).GetComponent<ParticleSystem>();
        ChargeParticle.transform.parent = transform;
    }

    protected override void Start()
    {
        base.Start();

        // The method is found by its name string, so renaming UpdateDotAnimation means changing
        // this string too; the first call comes after 1e-5 seconds, so the first sprite is set
        // almost at once.
        InvokeRepeating( "UpdateDotAnimation", 1e-5f, SpriteAnimationSpan );

        SetEffectStatus( eBossEffectStatus.Normal );
    }

    protected override void Update()
    {
        base.Update();

        // A queued sprite change counts down with the game clock and applies once time reaches
        // zero. It applies only once, since SetSpriteStatus clears the queued order before
        // setting the status.
        if( CSO != null )
        {
            if( CSO.time > 0f )
            {
                CSO.time -= GameMaster.dt;
            }
            else
            {
                SetSpriteStatus( CSO.SpStatus );
            }
        }

        // Bobs the sprite up and down by 0.03 units with LivingTime; 2.5 as the angular rate gives
        // one full bob about every 2.51 time units.
        SRer.transform.localPosition = new Vector3( 0f, 0.03f * Mathf.Sin( LivingTime * 2.5f ), 0f );
    }

    /// <summary>
    /// With AutoTurn the boss shows its moving sprite facing the direction of travel, with no
    /// horizontal change counting as right, and a return to standing is queued for when the move's
    /// time runs out.
    /// </summary>
    public void Move(Vector2 StartPosition, Vector2 EndPosition, float time, BaseEnemy.MovingOrder.moveType eType = BaseEnemy.MovingOrder.moveType.OutSine, bool AutoTurn = false )
    {
        base.Move( StartPosition, EndPosition, time, eType );

        if( AutoTurn )
        {
            SetSpriteStatus( eBossSpriteStatus.Move );

            if( ( EndPosition - StartPosition ).x >= 0f )
            {
                SetSpriteDirection( eBossSpriteDirection.Right );
            }
            else
            {
                SetSpriteDirection( eBossSpriteDirection.Left );
            }

            // Queued rather than immediate, so the moving pose lasts for the whole move unless a
            // later SetSpriteStatus call replaces this order.
            SetSpriteStatus( eBossSpriteStatus.Stand, time );
        }
    }

    /// <summary>
    /// Any queued order is dropped first, so each call replaces the pending one. With InvTime the
    /// current status is left as it is; an InvTime of zero still queues and applies on the next
    /// Update.
    /// </summary>
    protected void SetSpriteStatus( eBossSpriteStatus status, float? InvTime = null )
    {
        CSO = null;

        if( InvTime.HasValue )
        {
            CSO = new ChangeSpriteOrder();

            CSO.time = InvTime.Value;
            CSO.SpStatus = status;
        }
        else
        {
            SpriteStatus = status;
        }
    }

    protected void SetSpriteDirection( eBossSpriteDirection status )
    {
        SpriteDirection = status;
    }

    /// <summary>
    /// Standing cycles through StandSpriteAry, while moving shows a single left or right sprite.
    /// The counter advances in both states, so standing picks up at whatever frame the counter has
    /// reached, and an empty stand array makes the modulo throw.
    /// </summary>
    private void UpdateDotAnimation()
    {
        switch( SpriteStatus )
        {
        case eBossSpriteStatus.Stand:
            SRer.sprite = BossSprite.StandSpriteAry[ m_SpriteAnimeNum % BossSprite.StandSpriteAry.Length ];
            break;
        case eBossSpriteStatus.Move:
            switch( SpriteDirection )
            {
            case eBossSpriteDirection.Left:
                SRer.sprite = BossSprite.MoveSpriteLeft;
                break;
            case eBossSpriteDirection.Right:
                SRer.sprite = BossSprite.MoveSpriteRight;
                break;
            }
            break;
        }

        m_SpriteAnimeNum++;
    }

    /// <summary>
    /// Normal turns the blue spell aura off and hides the circle and ring; SpellAttack turns the
    /// blue aura on if its option allows, shows the circle and ring and plays the spell-in sounds.
    /// In both states the red aura and red vapor follow their own options.
    /// </summary>
    protected void SetEffectStatus( eBossEffectStatus effectstatus )
    {
        switch( effectstatus )
        {
        case eBossEffectStatus.Normal:
            BlueSpellEffectController.Emit = false;
            if( GameMaster.effectOption.BossRedAura ) RedAuraEffectController.Emit = true;
            else RedAuraEffectController.Emit = false;
            if( GameMaster.effectOption.BossRedVapor )
            {
                RedSpellEffectController.Emit = true;
            }
            else
            {
                RedSpellEffectController.Emit = false;
            }
            MagicCircle.DisappearCircle();
            MagicRing.DisappearRing();
            break;

        case eBossEffectStatus.SpellAttack:
            if( GameMaster.effectOption.BossSpellBlueAura ) BlueSpellEffectController.Emit = true;
            else BlueSpellEffectController.Emit = false;
            if( GameMaster.effectOption.BossRedAura ) RedAuraEffectController.Emit = true;
            else RedAuraEffectController.Emit = false;
            if( GameMaster.effectOption.BossRedVapor )
            {
                RedSpellEffectController.Emit = true;
            }
            else
            {
                RedSpellEffectController.Emit = false;
            }
            MagicCircle.AppearCircle();
            MagicRing.AppearRing();
            AudioManager.PlaySound( "BossSpellIn" );
            AudioManager.PlaySound( "BossSpellIn2" );
            break;
        }
    }

    /// <summary>
    /// Plays the charge sound and starts the charge particles parented in Awake.
    /// </summary>
    protected void EmitChargeEffect()
    {
        AudioManager.PlaySound( "BossCharge" );
        ChargeParticle.Play();
    }

    /// <summary>
    /// Invincibility and disabled collision come first, so the boss can take no further hits during
    /// the one-second smoke phase before the explosion. After the explosion effects, sounds, camera
    /// shake and subclass hook, the final score is awarded and the boss object is destroyed.
    /// </summary>
    protected virtual IEnumerator DeadThread()
    {
        IsInvincible = true;
        SSV.CollideEnabled = false;

        ParticleFactory.CreateParticle( ParticleFactory.e_Particle.BOSS_SMOKE, transform.position );

        yield return new WaitForSeconds( 1f );

        ParticleFactory.CreateParticle( ParticleFactory.e_Particle.BOSS_SHOCKWAVE, transform.position );
        ParticleFactory.CreateParticle( ParticleFactory.e_Particle.BOSS_EXPLOSION, transform.position );
        ParticleFactory.CreateParticle( ParticleFactory.e_Particle.BOSS_SPARK, transform.position );
        AudioManager.PlaySound( "BossExplosion" );
        AudioManager.PlaySound( "BossExplosion2" );

        STGManager.ShakeCamera( 0.6f, 0.6f, 2f, ShakeOrder.easeType.OutSine, true );

        // Empty by default; subclasses override it to add their own explosion behaviour.
        BossExplosionFunc();

        GetFinalScore();

        Destroy( gameObject );
    }

    protected virtual void BossExplosionFunc()
    {}

    /// <summary>
    /// Yields once and ends.
    /// </summary>
    protected override IEnumerator MainThread( )
    {
        yield return null;
    }

    protected void CutInStart()
    {
        Instantiate( CutInPrefab );
        SpellManager.AppearSpellString();
    }

    public Vector2 getPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// Angle in degrees from the boss to the player, from Atan2 so in the range -180 to 180, with 0
    /// meaning the player is to the right; a player straight above gives 90.
    /// </summary>
    public float getAngleToPlayer()
    {
            return Mathf.Atan2( STGManager.PlayerPosition.y - transform.position.y,
                                STGManager.PlayerPosition.x - transform.position.x) * Mathf.Rad2Deg;

    }

    /// <summary>
    /// Only bomb damage is scaled: full on Easy, 85 percent on Normal and 70 percent on Hard,
    /// Lunatic or any other difficulty, truncated by the int cast. A bomb hit of 100 becomes 85 on
    /// Normal and 70 on Hard, and 3 becomes 2 on Hard.
    /// </summary>
    protected override void GetDamage( int Damage, STGManager.eEDamageType DamageType )
    {
        if( DamageType == STGManager.eEDamageType.BOMB_1 || DamageType == STGManager.eEDamageType.BOMB_2 )
        {
            switch( GameMaster.GameDifficulty )
            {
            case GameMaster.eDifficulty.Easy:
                break;
            case GameMaster.eDifficulty.Normal:
                Damage = (int)( 0.85f * Damage );
                break;
            case GameMaster.eDifficulty.Hard:
                Damage = (int)( 0.7f * Damage );
                break;
            case GameMaster.eDifficulty.Lunatic:
            default:
                Damage = (int)( 0.7f * Damage );
                break;
            }
        }

        HP -= Damage;
    }

    /// <summary>
    /// Stops the final rate from rising and starts it falling; GetFinalScore turns both back.
    /// </summary>
    protected void StartFinalRateDecrease()
    {
        ScoreManager.EnableFinalRateIncrease = false;
        ScoreManager.StartFinalRateDecrease();
    }

    protected virtual void GetFinalScore()
    {
        // Uses the final rate as it stands at this point, before increase is re-enabled and the
        // decrease is stopped.
        ScoreManager.AddScoreWithFinalRate( FinalScore );
        ScoreManager.EnableFinalRateIncrease = true;
        ScoreManager.StopFinalRateDecrease();
    }

    protected void GetSpellScore( int Score )
    {
        // Hands this boss object and the spell score to STGManager.EnemyDestroy.
        STGManager.EnemyDestroy( gameObject, Score );
    }

    protected void AttackEndExec()
    {
        // Enemies are deleted by a named Invoke after 20/60, about 0.33 seconds, while
        // DeleteAllBulletTime is called at once with 0.4.
        Invoke( "invDeleteAllEnemy", ( 20 / 60f ) );
        STGManager.DeleteAllBulletTime( 0.4f );

    }
    protected void invDeleteAllEnemy()
    {
        STGManager.DeleteAllEnemy();
    }
}
