/*
 * Gives a boss straight-line movement, a wandering movement around a target rectangle, a delayed
 * death sequence and bomb damage reduced by difficulty. Each frame Update runs the base update and
 * then ASmoveUpdate, which moves the boss along CharaAngle at CharaSpeed. DMoveThread only
 * rewrites CharaAngle and CharaSpeed, so all its motion comes from ASmoveUpdate. DMove stops any
 * running DMoveThread before starting a new one. DeadThread2 turns off hits, plays effects, adds
 * score and destroys the boss.
 */
using UnityEngine;
using System.Collections;
using static STGManager;

public class TrueBoss_Base : BaseBoss
{
    protected float CharaAngle;
    protected float CharaSpeed;
    protected bool IsArrived;

    public void SisterIsDead()
    {
    	IsArrived = true;
    }
    protected void ASmoveUpdate()
    {
        // Builds a unit vector from the angle in degrees, so 0 points along +x and 90 along +y. It
        // is then scaled by speed and GameMaster.dt. Space.World keeps the boss's own rotation
        // from bending the path.
        Vector2 SMm = new Vector2(Mathf.Cos(CharaAngle * Mathf.Deg2Rad), Mathf.Sin(CharaAngle * Mathf.Deg2Rad));
        SMm = SMm * CharaSpeed * GameMaster.dt;
        transform.Translate(SMm, Space.World);
    }
    protected override void Update()
    {
        base.Update();
        ASmoveUpdate();
    }

    protected void DMove(Vector2 TargetPosition,Vector2 Size,float Speed,float BaseAV,float AV_Deviation,float MoveTime)
    {
    	StopDMove();
    	// Started by name because StopCoroutine with a string only stops coroutines started by
    	// that same name. The struct packs all six settings into the single argument this overload
    	// accepts.
    	StartCoroutine("DMoveThread",new DMinfo(TargetPosition,Size,Speed,BaseAV,AV_Deviation,MoveTime));
    }
    protected void StopDMove()
    {
    	StopCoroutine("DMoveThread");
    	CharaSpeed = 0f;
    }
    protected IEnumerator DMoveThread(DMinfo info)
    {
        // Size holds half extents around TargetPosition. For example, target (0,2) with Size (3,1)
        // gives an open box x in (-3,3) and y in (1,3); edge points count as outside.
        float X_Max = info.TargetPosition.x + info.Size.x ;
        float X_Min = info.TargetPosition.x - info.Size.x;
        float Y_Max= info.TargetPosition.y + info.Size.y;
        float Y_Min = info.TargetPosition.y - info.Size.y;
        float OutOfRectTime = 0f;
        float time=0f;
		
		float AV = info.BaseAV;
		CharaSpeed = info.Speed;
        while (time < info.MoveTime)
        {
            // After more than 2.8 of time spent outside the box, the boss turns straight at the
            // target and stops turning, as long as at least 0.5 of MoveTime is left. It then flies
            // straight until it gets back in.
            if (OutOfRectTime > 2.8f && time < info.MoveTime - 0.5f)
            {
                CharaAngle = Tools.GetAngle(getPosition(), info.TargetPosition);
                AV = 0f;
                OutOfRectTime = 0f;
            }
            // Inside the box the heading stays fixed, but AV is drawn again each frame with a
            // random sign. For example, BaseAV 90 with deviation 30 gives a value in [60,120] or
            // [-120,-60]. Turning happens only outside, which curves the boss back.
            if (X_Min < getPosition().x && getPosition().x < X_Max && Y_Min < getPosition().y && getPosition().y < Y_Max)
            {
                AV = info.BaseAV + GameMaster.RandomRangef(-info.AV_Deviation, info.AV_Deviation);
                if (GameMaster.RandomRangef(0f, 1f) <= 0.5f)
                    AV = -AV;
                OutOfRectTime = 0f;
            }
            else
            {
                CharaAngle += AV * GameMaster.dt;
                OutOfRectTime += GameMaster.dt;
            }
            // When the loop ends CharaSpeed is not reset, so the boss keeps moving along its last
            // heading until StopDMove or other code changes it.
            time += GameMaster.dt;
            yield return null;
        }
    }

    protected IEnumerator DeadThread2()
    {
        // Hits are turned off before the one-second wait, so the dying boss cannot take damage or
        // collide during the smoke phase.
        IsInvincible = true;
        SSV.CollideEnabled = false;

        ParticleFactory.CreateParticle(ParticleFactory.e_Particle.BOSS_SMOKE, transform.position);

        yield return new WaitForSeconds(1f);

        ParticleFactory.CreateParticle(ParticleFactory.e_Particle.BOSS_SHOCKWAVE, transform.position);
        ParticleFactory.CreateParticle(ParticleFactory.e_Particle.BOSS_EXPLOSION, transform.position);
        ParticleFactory.CreateParticle(ParticleFactory.e_Particle.BOSS_SPARK, transform.position);
        AudioManager.PlaySound("BossExplosion");
        AudioManager.PlaySound("BossExplosion2");
        ShakeCamera(0.6f, 0.6f, 2f,ShakeOrder.easeType.OutSine, true);
        GetFinalScore2();

        Destroy(gameObject);

    }
    protected virtual void GetFinalScore2()
    {
        ScoreManager.AddScoreWithFinalRate(FinalScore);
    }
    protected void TrueBossEnd()
    {
        // SendMessage calls a method named TrueBossFinish on components of the stage manager's
        // GameObject.
        m_StageManager.SendMessage("TrueBossFinish");
    }
    protected override void GetDamage(int Damage, STGManager.eEDamageType DamageType)
    {
    	// Only bomb damage is scaled: full on Easy, 70% on Normal and 40% on any other difficulty,
    	// truncated toward zero. For example, 25 becomes 17 on Normal and 10 otherwise. HP is not
    	// clamped at zero here.
    	if(DamageType==STGManager.eEDamageType.BOMB_1||DamageType==STGManager.eEDamageType.BOMB_2)
        {
            switch(GameMaster.GameDifficulty)
            { 
            case GameMaster.eDifficulty.Easy:
                break;
            case GameMaster.eDifficulty.Normal:
                Damage = (int)(0.7f * Damage);
                break;
            default:
                Damage = (int)(0.4f * Damage);
                break;
            }
        }
    	HP-=Damage;
    }
	/// <summary>
	/// Carries DMove's arguments into DMoveThread as one value.
	/// </summary>
	protected struct DMinfo 
    {
	    public Vector2 TargetPosition;
	    public Vector2 Size;
	    public float Speed;
	    public float BaseAV;
	    public float AV_Deviation;
	    public float MoveTime;
	    public DMinfo(Vector2 TargetPosition,Vector2 Size,float Speed,float BaseAV,float AV_Deviation,float MoveTime)
	    {
	        this.TargetPosition = TargetPosition;
	        this.Size = Size;
	        this.Speed = Speed;
	        this.BaseAV = BaseAV;
	        this.AV_Deviation = AV_Deviation;
	        this.MoveTime = MoveTime;
	    }
	}
}
