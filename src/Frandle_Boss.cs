/*
 * Runs a boss fight as one iterator: four normal attacks alternate with four spell attacks, and
 * the sequence ends with the death routine. Every phase in MainThread follows the same handshake.
 * The boss is made invincible, NextStatusInvoke is called and the iterator yields; then
 * invincibility is cleared, HP is set, a Start method runs, the iterator yields again and the
 * matching Stop method runs. Each Start method launches a root coroutine by name. That coroutine
 * moves the boss into place and starts child coroutines that move it, spawn familiars with their
 * own actions, and fire bullet volleys through BulletFactory. Each Stop method halts those same
 * names. Difficulty comes from GameMaster.GameDifficulty and is read whenever a volley or pattern
 * coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ボス「スカーレット・デビル　フランドール・スカーレット」
/// </summary>
public class Frandle_Boss : BaseBoss
{
	public Frandle_Boss()
	{
		// コンストラクタ
	}

	// ボスの実行スクリプト（BaseBossのMainThreadから呼び出される）
	override protected IEnumerator MainThread(){
		//ボスの初期登場
		//登場時フラグ
		IsInvincible = true;
		//弾を消してボスを中心に表示する
		STGManager.DeleteAllBulletTime(1.0f);
		STGManager.DeleteAllEnemy();
		TalkSceneManager.StartTalkScene(TalkSceneManager.eTalkScene.STAGE3_BOSS, this.gameObject, true);
		// Each yield return null in this method hands control back to whatever is stepping the
		// iterator. The code after it runs only when that caller advances the enumerator again,
		// and that is what keeps one phase apart from the next.
		yield return null;
		// The boss glides to (0, 3.5) over 1.0 s with OutSine easing, and it starts from wherever
		// it currently is.
		Move(transform.position, new Vector2(0, 3.5f), 1.0f, BaseEnemy.MovingOrder.moveType.OutSine);
		//登場演出
		yield return null;
		StartFinalRateDecrease();
		// The stage reacts through SendMessage calls that use method-name strings (FrandleStart,
		// FrandleSpellStart, FrandleSpellEnd and FrandleFinish). The receiving object must define
		// methods with exactly these names, or Unity reports a missing receiver.
		m_StageManager.SendMessage("FrandleStart");
		AudioManager.PlaySound("3-Boss", true);
		STGManager.DeleteAllBulletFlag = false;

		// The gauge is built from an array of fractions. It is rebuilt with only two entries
		// before the third and fourth normal attacks.
		createHPGauge(new float[]{0,0.3f,0.5f,0.7f});

		//フランドールのターンです。以下略
        IsInvincible = false;
		// HP is set after invincibility is cleared and before the attack starts. Most phases use
		// 60000; the second spell uses 50000 and the last spell uses 45000.
		SetHP(60000);
		StartNormal1();
		yield return null;
		StopNormal1();

		//スペルカード１
        IsInvincible = true;
		// The boss stays invincible during the one-second NextStatusInvoke gap between phases. The
		// next line of the phase runs only once the caller resumes the iterator.
		NextStatusInvoke(1.0f);
		yield return null;
		IsInvincible = false;
		SetHP(60000);
		// A spell phase switches the effect status to SpellAttack and starts the cut-in before its
		// pattern begins. After the pattern stops, it restores Normal, plays BossSpellOut and
		// awards the spell score.
		SetEffectStatus(eBossEffectStatus.SpellAttack);
		m_StageManager.SendMessage("FrandleSpellStart");
		CutInStart();
		StartFlash();
		yield return null;
		StopFlash();
		SetEffectStatus(eBossEffectStatus.Normal);
		m_StageManager.SendMessage("FrandleSpellEnd");
		AudioManager.PlaySound("BossSpellOut");
		// The spell scores are 1500, 2000, 1500 and 4000, in the order the four spells appear.
		GetSpellScore(1500);

		//フランドールのターンです。以下略
        IsInvincible = true;
		NextStatusInvoke(1.0f);
		yield return null;
		IsInvincible = false;
		SetHP(60000);
		StartNormal2();
		yield return null;
		StopNormal2();

		//スペルカード２
        IsInvincible = true;
		NextStatusInvoke(1.0f);
		yield return null;
		IsInvincible = false;
		SetHP(50000);
		SetEffectStatus(eBossEffectStatus.SpellAttack);
		m_StageManager.SendMessage("FrandleSpellStart");
		CutInStart();
		StartLast();
		yield return null;
		StopLast();
		SetEffectStatus(eBossEffectStatus.Normal);
		m_StageManager.SendMessage("FrandleSpellEnd");
		AudioManager.PlaySound("BossSpellOut");
		GetSpellScore(2000);

		//フランドールのターンです。以下略
        IsInvincible = true;
		NextStatusInvoke(1.0f);
		yield return null;
		createHPGauge(new float[] { 0, 0.3f });
		IsInvincible = false;
		SetHP(60000);
		StartNormal3();
		yield return null;
		StopNormal3();

		//スペルカード３
        IsInvincible = true;
		NextStatusInvoke(1.0f);
		yield return null;
		IsInvincible = false;
		SetHP(60000);
		SetEffectStatus(eBossEffectStatus.SpellAttack);
		m_StageManager.SendMessage("FrandleSpellStart");
		CutInStart();
		StartWallBomber();
		yield return null;
		StopWallBomber();
		SetEffectStatus(eBossEffectStatus.Normal);
		m_StageManager.SendMessage("FrandleSpellEnd");
		AudioManager.PlaySound("BossSpellOut");
		GetSpellScore(1500);

		//フランドールのターンです。以下略
        IsInvincible = true;
		NextStatusInvoke(1.0f);
		yield return null;
		createHPGauge(new float[] { 0, 0.3f });
		IsInvincible = false;
		SetHP(60000);
		StartNormal4();
		yield return null;
		StopNormal4();

		//スペルカード４
        IsInvincible = true;
		NextStatusInvoke(1.0f);
		yield return null;
		IsInvincible = false;
		// StartDeepDown sets IsInvincible back to true right after this line clears it. The last
		// spell therefore opens with the boss immune until DeepDownRotUpdate lifts it.
		SetHP(45000);
		SetEffectStatus(eBossEffectStatus.SpellAttack);
		m_StageManager.SendMessage("FrandleSpellStart");
		CutInStart();
		StartDeepDown();
		yield return null;
		StopDeepDown();
		SetEffectStatus(eBossEffectStatus.Normal);
		m_StageManager.SendMessage("FrandleSpellEnd");
		AudioManager.PlaySound("BossSpellOut");
		GetSpellScore(4000);

		//ボス死亡時フラグ
		IsInvincible = true;
		// DeadThread is started while IsInvincible is still true, and the stage is then told the
		// fight is finished.
		StartCoroutine(DeadThread());
		m_StageManager.SendMessage("FrandleFinish");
	}

    /// <summary>
    /// スペルカード４実行スクリプト
    /// 45000→
    /// </summary>
    #region スペルカード４
    private void StartDeepDown()
    {
        // This overrides the false value MainThread set just before. Damage becomes possible again
        // only one second after the spread in DeepDownRotUpdate has closed.
        IsInvincible = true;
        StartCoroutine("DeepDown");
    }
    /// <summary>
    /// StopCoroutine with a string stops only coroutines that were started with the same string,
    /// and it ends every running instance of that name on this object. That is why every coroutine
    /// in this class is started by name, and renaming one of these methods needs the strings
    /// changed in both places.
    /// </summary>
    private void StopDeepDown()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("DeepDown");
        StopCoroutine("DeepDownMv");
        StopCoroutine("DeepDownRotThread");
        StopCoroutine("DeepDownRotUpdate");
        StopCoroutine("DeepDownBackShoot");
        StopCoroutine("DeepDownFamilia");
    }
    private IEnumerator DeepDown()
    {
        // The boss rises to (0, 3) over 1.5 s. It then heads for the centre, and the rotation and
        // movement coroutines start at once rather than after it arrives.
        Move(transform.position, new Vector2(0, 3f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        Move(transform.position, new Vector2(0, 0), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        StartCoroutine("DeepDownRotThread");
        StartCoroutine("DeepDownMv");
    }
    /// <summary>
    /// Every 0.05 s this fires two mirrored streams at RI.angle plus and minus RI.relativeAngleL.
    /// RI is read anew on each shot, so the streams follow the values DeepDownRotUpdate writes;
    /// this depends on RI being one shared object.
    /// </summary>
    private IEnumerator DeepDownRotThread()
    {
        // RI is created here and passed to DeepDownRotUpdate. That coroutine later passes the same
        // value on to DeepDownBackShoot and DeepDownFamilia.
        Frandle_DeepDown_U.RotInfo RI = new Frandle_DeepDown_U.RotInfo();
        StartCoroutine("DeepDownRotUpdate",RI);
        while (true)
        {
            DeepDownRotShoot(RI.angle + RI.relativeAngleL);
            DeepDownRotShoot(RI.angle - RI.relativeAngleL);
            yield return new WaitForSeconds(0.05f);
        }
    }
    private IEnumerator DeepDownRotUpdate(Frandle_DeepDown_U.RotInfo RI)
    {
        float Dif_Relative;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Relative = 70;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Relative = 55;
                break;
            default:
                Dif_Relative = 45;
                break;
        }
        // The gap starts at 160 degrees either side of straight down (270) and closes at 60
        // degrees per second of GameMaster.dt. On Normal, closing from 160 to 55 takes (160 - 55)
        // / 60 = 1.75 s, and the gap is then clamped to exactly 55.
        RI.relativeAngleL = 160;
        RI.angle = 270;
        while(true)
        {
            RI.relativeAngleL -= GameMaster.dt * 60f;
            if (RI.relativeAngleL <= Dif_Relative)
            {
                RI.relativeAngleL = Dif_Relative;
                break;
            }
            yield return null;
        }
        // The back spread and the familiars start only after the gap has settled, so the arc they
        // use stays fixed from their first volley on.
        StartCoroutine("DeepDownBackShoot", RI);
        StartCoroutine("DeepDownFamilia", RI);
        yield return new WaitForSeconds(1);
        // Invincibility ends one second after the narrowing finishes.
        IsInvincible = false;

        // The centre angle sweeps from 270 down to -90 at 30 degrees per second, which takes 360 /
        // 30 = 12 s. It pauses 0.7 s, sweeps back up to 270 in another 12 s and pauses again,
        // repeating for as long as the spell lasts.
        while(true)
        {
            RI.angle -= GameMaster.dt * 30;
            // While the angle is above -90 the loop waits one frame and continues. The value is
            // clamped and the pause is taken only when the limit is reached.
            if (RI.angle <= -90)
            {
                RI.angle = -90;
            }
            else
            {
                yield return null;
                continue;
            }
            yield return new WaitForSeconds(0.7f);
            while (true)
            {
                RI.angle += GameMaster.dt * 30;
                if (RI.angle >= 270)
                {
                    RI.angle = 270;
                    break;
                }
                yield return null;
            }
            yield return new WaitForSeconds(0.7f);
        }
    }
    private IEnumerator DeepDownBackShoot(Frandle_DeepDown_U.RotInfo RI)
    {
        while(true)
        {
            // This fills the arc behind the two streams with 20 bullets centred on RI.angle - 180,
            // spaced (360 - 2 * relativeAngleL - 7.5) / 20 apart. On Normal that spacing is (360 -
            // 110 - 7.5) / 20 = 12.125 degrees. The colour alternates between purple and aqua
            // every 0.1 s.
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.PURPLE, transform.position, 20, (360 - RI.relativeAngleL * 2 - 7.5f) / 20, 7f, RI.angle - 180, 5, 0);
            yield return new WaitForSeconds(0.1f);
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.AQUA, transform.position, 20, (360 - RI.relativeAngleL * 2 - 7.5f) / 20, 7f, RI.angle - 180, 5, 0);
            yield return new WaitForSeconds(0.1f);
        }
    }
    private void DeepDownRotShoot(float angle){
        // Each call fires a red 2-way pair 15 degrees apart plus one blue bullet along the same
        // angle.
        BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED, transform.position, 2, 15, 9, angle, 6);
        BulletFactory.CreateShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, transform.position, 9, angle, 6, 0);
    }
    private IEnumerator DeepDownFamilia(Frandle_DeepDown_U.RotInfo RI)
    {
        int i = 0;
        while(true)
        {
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            // The angle is random between angle + relativeAngleL and angle - relativeAngleL + 360,
            // which is the outer arc between the two streams. For example, with angle 270 and a
            // gap of 55 it runs from 325 to 575 degrees. One familiar is launched every 0.6 s.
            Frandle_DeepDown_U.DD bomb = new Frandle_DeepDown_U.DD(12, GameMaster.RandomRangef(RI.angle + RI.relativeAngleL, RI.angle - RI.relativeAngleL + 360), GameMaster.RandomRangef(-36, -26), 0f, 3);
            enemy.SetUniqueAction(bomb);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.6f);
            i++;
        }
    }
    private IEnumerator DeepDownMv()
    {
        // After a 2 s delay, RandomMoveTo is called every 2 s around the centre. Each wait equals
        // the 2.0 passed to the move.
        yield return new WaitForSeconds(2.0f);
        while(true)
        {
            RandomMoveTo(new Vector2(0,0), new Vector2(0.7f,0.7f), 2.0f, BaseEnemy.MovingOrder.moveType.InOutSine);
            yield return new WaitForSeconds(2.0f);
        }
    }
    #endregion

    /// <summary>
    /// スペルカード「禁忌「フォーオブアカインド」」実行スクリプト
    /// 60000→
    /// </summary>
    #region スペルカード「禁忌「フォーオブアカインド」」
    private void StartFlash()
    {
        this.StartCoroutine("Flash");
    }
    private void StopFlash()
    {
        StopAllMove();
        AttackEndExec();
        // Stopping FlashWays by name also ends any instances that FlashFamiliaShootThread started,
        // because one call stops every coroutine with that name.
        StopCoroutine("Flash");
        StopCoroutine("FlashFamiliaShootThread");
        StopCoroutine("FlashWays");
        StopCoroutine("FlashMv");
    }
    private IEnumerator Flash()
    {
        Move(transform.position, new Vector2(0, 3f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("FlashMv");
        while (true)
        {
            // This run restarts every 3.5 s. Each run spends 15 * 0.08 = 1.2 s on familiars and
            // then starts FlashWays, which waits 1.2 s and fires 8 volleys 0.1 s apart. A run
            // therefore ends 3.2 s after it began, before the next one starts.
            StartCoroutine("FlashFamiliaShootThread");
            yield return new WaitForSeconds(3.5f);
        }
    }
    private IEnumerator FlashFamiliaShootThread()
    {
        for (int i = 0; i < 15; i++)
        {
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            // Familiars fan out within 100 degrees either side of straight down. The third
            // argument is a random value between -40 and -24.
            Frandle_Flash_U.flash fl = new Frandle_Flash_U.flash(12, 270 + GameMaster.RandomRangef(-100f, 100f), -24 - GameMaster.RandomRangef(0f, 16f), 0f);
            enemy.SetUniqueAction(fl);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.08f);
        }
        StartCoroutine("FlashWays");
    }
    private IEnumerator FlashWays()
    {
        float Dif_Speed;
        int Dif_WayNum;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 3.0f;
                Dif_WayNum = 3;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 4.5f;
                Dif_WayNum = 5;
                break;
            default:
                Dif_Speed = 5.5f;
                Dif_WayNum = 7;
                break;
        }

        yield return new WaitForSeconds(1.2f);

        for (int i = 0; i < 8; i++)
        {
            // The spread argument 100 / Dif_WayNum is integer division. It gives 33, 20 and 14
            // degrees for 3, 5 and 7 ways.
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, transform.position, Dif_WayNum, 100 / Dif_WayNum, Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true);
            yield return new WaitForSeconds(0.1f);
        }
    }
    private IEnumerator FlashMv()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            RandomMoveTo(new Vector2(0, 3), new Vector2(1, 0.5f), 2f, BaseEnemy.MovingOrder.moveType.OutSine);
            yield return new WaitForSeconds(2);
        }
    }
    #endregion

    /// <summary>
    /// スペルカード「495年の波紋」実行スクリプト
    /// 50000→
    /// </summary>
    #region スペルカード「495年の波紋」
    private void StartLast()
    {
        StartCoroutine("Last");
    }
    private void StopLast()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Last");
        StopCoroutine("LastQshoot");
        StopCoroutine("LastFamilia");
    }
    private IEnumerator Last()
    {
        Move(transform.position, new Vector2(0, 3f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        // LastFamilia starts once and runs for the whole spell. LastQshoot restarts every 3.5 s
        // and finishes within Dif_Time, which is at most 1.5 s, so its bursts never overlap.
        StartCoroutine("LastFamilia");
        while (true)
        {
            StartCoroutine("LastQshoot");
            yield return new WaitForSeconds(3.5f);
        }
    }

    private IEnumerator LastFamilia()
    {
        float angle = Tools.GetAngle(transform.position, STGManager.PlayerPosition);
        int i = 0;
        while (true)
        {
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            // Each familiar aims within 60 degrees of its own angle to the player and passes -36
            // as the third La argument. One familiar is launched every 0.25 s.
            Frandle_Last_U.La bomb = new Frandle_Last_U.La(12, enemy.getAngleToPlayer() + GameMaster.RandomRangef(-60f, 60f), -36, 0f);
            enemy.SetUniqueAction(bomb);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.25f);
            i++;
        }
    }

    private IEnumerator LastQshoot()
    {
        float Dif_Speed;
        int Dif_Num;
        float Dif_Time;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 4f ;
                Dif_Num = 14;
                Dif_Time = 1f;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 6f;
                Dif_Num = 20;
                Dif_Time = 1.2f;
                break;
            default:
                Dif_Speed = 8f;
                Dif_Num = 28;
                Dif_Time = 1.5f;
                break;

        }

        ShotAInfo.Color col = ShotAInfo.Color.RED;
        Color trailColor = Color.red;
        float side = 1f;
        for(int i = 0; i < Dif_Num; i++)
        {
            // Even shots are red, aimed at a random 0 to 40 degrees, and odd shots are aqua at 140
            // to 180 degrees, so the burst alternates between two sides. The Dif_Num shots are
            // spread evenly over Dif_Time; on Normal they are 1.2 / 20 = 0.06 s apart.
            switch (i % 2)
            {
                case 0:
                    col = ShotAInfo.Color.RED;
                    trailColor = Color.red;
                    side = GameMaster.RandomRangef(0f, 40f);
                    break;
                case 1:
                    col = ShotAInfo.Color.AQUA;
                    trailColor = Color.blue;
                    side = GameMaster.RandomRangef(180f, 140f);
                    break;
            }
            // Each call returns a series of 3 arrows 0.05 apart. They are set up and fired one by
            // one, with 3 / Dif_Speed as the first shot-data value (0.5 on Normal), a random value
            // from -3 to 3, and a red or blue trail.
            ShotA[] ShA = BulletFactory.CreateSeriesShot(BulletFactory.ShotAType.ARROW, col, transform.position, 3, 0.05f, Dif_Speed, side, 0f);
            foreach(ShotA e in ShA)
            {
                e.SetShotData(3f / Dif_Speed, null, GameMaster.RandomRangef(-3f,3f), null, null, null, ShotA.SDType.PLAYER);
                e.AddTrail(trailColor);
                e.FireShot();
            }

            yield return new WaitForSeconds(Dif_Time / Dif_Num);
        }
    }

    #endregion

    /// <summary>
    /// 通常攻撃１
    /// </summary>
    #region 通常攻撃１
    private void StartNormal1()
    {
        StartCoroutine("Normal1");
    }
    private void StopNormal1()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal1");
        StopCoroutine("Normal1At1");
        StopCoroutine("Normal1Mv");
    }
    private IEnumerator Normal1()
    {
        //登場時の動き
        Move(transform.position, new Vector2(0, 3f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        // The movement and familiar coroutines start only after the 1.5 s entry move. After that,
        // a full ring is fired every 0.5 s.
        StartCoroutine("Normal1Mv");
        StartCoroutine("Normal1At1");
        while (true)
        {
            Normal1FranShot();
            yield return new WaitForSeconds(0.5f);
        }
    }
    private void Normal1FranShot()
    {
        int Dif_WayNum;
        float Dif_Speed;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.5f;
                Dif_WayNum = 8;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.5f;
                Dif_WayNum = 14;
                break;
            default:
                Dif_Speed = 5f;
                Dif_WayNum = 20;
                break;
        }

        // A spacing of 360 / Dif_WayNum spreads the 8, 14 or 20 bullets evenly around the circle,
        // about 25.7 degrees apart on Normal. The bullets are created first and fired in a
        // separate loop.
        ShotA[] FShot = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED, transform.position, Dif_WayNum, 360f / Dif_WayNum, 10f, 0, -30f, 0, Dif_Speed);

        foreach (ShotA e in FShot)
        {
            e.FireShot();
        }
    }
    /// <summary>
    /// Magic-circle familiars alternate between the right side (x from 1 to 3) and the left side (x
    /// from -3 to -1), 0.7 s apart, both at y from 1 to 2.5.
    /// </summary>
    private IEnumerator Normal1At1()
    {
        while (true)
        {
            Vector2 Pos = new Vector2(GameMaster.RandomRangef(1, 3), GameMaster.RandomRangef(1f, 2.5f));
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            Frandle_Normal_U.Nor1 n1 = new Frandle_Normal_U.Nor1();
            enemy.SetUniqueAction(n1);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.7f);
            Pos = new Vector2(GameMaster.RandomRangef(-3, -1), GameMaster.RandomRangef(1f, 2.5f));
            enemy = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            n1 = new Frandle_Normal_U.Nor1();
            enemy.SetUniqueAction(n1);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.7f);
        }
    }
    private IEnumerator Normal1Mv()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            // The boss waits 1 s, then calls RandomMoveTo around (0, 3) every 2 s. Every Mv
            // coroutine except DeepDownMv follows this same pattern.
            RandomMoveTo(new Vector2(0, 3), new Vector2(1, 0.5f), 2f, BaseEnemy.MovingOrder.moveType.OutSine);
            yield return new WaitForSeconds(2);
        }
    }
    #endregion

    /// <summary>
    /// 通常攻撃２
    /// </summary>
    #region 通常攻撃２
    private void StartNormal2()
    {
        StartCoroutine("Normal2");
    }
    private void StopNormal2()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal2");
        StopCoroutine("Normal2At1");
        StopCoroutine("Normal2Mv");
    }
    private IEnumerator Normal2()
    {
        //登場時の動き
        Move(transform.position, new Vector2(0, 3f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("Normal2Mv");
        StartCoroutine("Normal2At1");
        while (true)
        {
            // One cycle lasts 2.2 s. Red and purple volleys fire from opposite sides 0.2 s apart,
            // then after a 0.9 s pause the sides swap.
            Normal2FranShot(true, ShotAInfo.Color.RED);
            yield return new WaitForSeconds(0.2f);
            Normal2FranShot(false, ShotAInfo.Color.PURPLE);
            yield return new WaitForSeconds(0.9f);
            Normal2FranShot(false, ShotAInfo.Color.RED);
            yield return new WaitForSeconds(0.2f);
            Normal2FranShot(true, ShotAInfo.Color.PURPLE);
            yield return new WaitForSeconds(0.9f);
        }
    }
    private void Normal2FranShot(bool side, ShotAInfo.Color col)
    {
        int Dif_WayNum;
        float Dif_Speed;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.5f;
                Dif_WayNum = 4;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.6f;
                Dif_WayNum = 8;
                break;
            default:
                Dif_Speed = 4.5f;
                Dif_WayNum = 12;
                break;
        }

        float SignSide;
        // A true side gives SignSide -1, so the base angle becomes -60 instead of 60. The side
        // value is also passed through as the final argument.
        if (side) SignSide = -1;
        else SignSide = 1;
        // The spacing is 180 / Dif_WayNum: 45, 22.5 and 15 degrees for 4, 8 and 12 ways. Each
        // volley therefore spans half a circle.
        ShotA[] FShot = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, col,
            transform.position, Dif_WayNum, 180f / Dif_WayNum, 10f, 60 * SignSide * 1f, -30, 0, Dif_Speed,
            ShotA.SDType.PLAYER, true, false, 0.6f, side);

        foreach (ShotA e in FShot)
        {
            e.FireShot(true);
        }
    }
    private IEnumerator Normal2At1()
    {
        while (true)
        {
            // Three right-side circles spawn 0.2 s apart, followed by a 0.7 s pause, then three
            // left-side circles and another pause. One loop takes 2 * (3 * 0.2 + 0.7) = 2.6 s.
            for(int i = 0; i < 3; i++)
            {
                Vector2 Pos;
                Pos = new Vector2(GameMaster.RandomRangef(1, 3), GameMaster.RandomRangef(1f, 2.5f));
                FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
                Frandle_Normal_U.Nor2 n1 = new Frandle_Normal_U.Nor2();
                enemy.SetUniqueAction(n1);
                enemy.startEnemy();
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.7f);
            for (int i = 0; i < 3; i++)
            {
                Vector2 Pos;
                Pos = new Vector2(GameMaster.RandomRangef(-3, -1), GameMaster.RandomRangef(1f, 2.5f));
                FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
                Frandle_Normal_U.Nor2 n1 = new Frandle_Normal_U.Nor2();
                enemy.SetUniqueAction(n1);
                enemy.startEnemy();
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.7f);
        }
    }
    private IEnumerator Normal2Mv()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            RandomMoveTo(new Vector2(0, 3), new Vector2(1, 0.5f), 2f, BaseEnemy.MovingOrder.moveType.OutSine);
            yield return new WaitForSeconds(2);
        }
    }
    #endregion

    /// <summary>
    /// 通常攻撃３
    /// </summary>
    #region 通常攻撃３
    private void StartNormal3()
    {
        StartCoroutine("Normal3");
    }
    private void StopNormal3()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal3");
        StopCoroutine("Normal3At1");
        StopCoroutine("Normal3Mv");
    }
    private IEnumerator Normal3()
    {
        //登場時の動き
        Move(transform.position, new Vector2(0, 3f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("Normal3Mv");
        StartCoroutine("Normal3At1");
        while (true)
        {
            // Unlike Normal2, both sides fire in the same frame here, and the colour pairing
            // alternates every 0.9 s.
            Normal3FranShot(true, ShotAInfo.Color.RED);
            Normal3FranShot(false, ShotAInfo.Color.PURPLE);
            yield return new WaitForSeconds(0.9f);
            Normal3FranShot(false, ShotAInfo.Color.RED);
            Normal3FranShot(true, ShotAInfo.Color.PURPLE);
            yield return new WaitForSeconds(0.9f);
        }
    }
    private void Normal3FranShot(bool side, ShotAInfo.Color col)
    {
        int Dif_WayNum;
        float Dif_Speed;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 3.0f;
                Dif_WayNum = 8;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.8f;
                Dif_WayNum =  16;
                break;
            default:
                Dif_Speed = 4.5f;
                Dif_WayNum = 22;
                break;
        }

        float SignSide;
        if (side) SignSide = -1;
        else SignSide = 1;
        // The spacing is 480 / Dif_WayNum: 60, 30 and about 21.8 degrees for 8, 16 and 22 ways.
        // The total span of 480 degrees is more than a full circle, so the fan wraps around onto
        // itself. This call passes 1.6 where Normal2 and Normal4 pass 0.6.
        ShotA[] FShot = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, col,
            transform.position, Dif_WayNum, 480f / Dif_WayNum, 10f, 60 * SignSide * 1f, -30, 0, Dif_Speed,
            ShotA.SDType.PLAYER, true, false, 1.6f, side);

        foreach (ShotA e in FShot)
        {
            e.FireShot(true);
        }
    }
    private IEnumerator Normal3At1()
    {
        while (true)
        {
            Vector2 PosL;
            Vector2 PosR;
            // Two circles spawn on the right, the second shifted vertically by RandomRangef(1, 1),
            // and then two on the left in the same way. One loop takes 0.2 + 0.1 + 0.2 + 0.8 = 1.3
            // s.
            PosR = new Vector2(GameMaster.RandomRangef(1, 3), GameMaster.RandomRangef(1f, 2.5f));
            for (int i = 0; i < 2; i++)
            {
                FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(PosR, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
                Frandle_Normal_U.Nor3 n1 = new Frandle_Normal_U.Nor3();
                enemy.SetUniqueAction(n1);
                enemy.startEnemy();
                yield return new WaitForSeconds(0.1f);
                PosR += new Vector2(0, GameMaster.RandomRangef(1, 1));
            }
            yield return new WaitForSeconds(0.1f);
            PosL = new Vector2(GameMaster.RandomRangef(-3, -1), GameMaster.RandomRangef(1f, 2.5f));
            for (int i = 0; i < 2; i++)
            {
                FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(PosL, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
                Frandle_Normal_U.Nor3 n1 = new Frandle_Normal_U.Nor3();
                enemy.SetUniqueAction(n1);
                enemy.startEnemy();
                yield return new WaitForSeconds(0.1f);
                PosL += new Vector2(0, GameMaster.RandomRangef(1, 1));
            }
            yield return new WaitForSeconds(0.8f);

        }
    }
    private IEnumerator Normal3Mv()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            RandomMoveTo(new Vector2(0, 3), new Vector2(1, 0.5f), 2f, BaseEnemy.MovingOrder.moveType.OutSine);
            yield return new WaitForSeconds(2);
        }
    }
    #endregion

    /// <summary>
    /// 通常攻撃４
    /// </summary>
    #region 通常攻撃４
    private void StartNormal4()
    {
        StartCoroutine("Normal4");
    }
    private void StopNormal4()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal4");
        StopCoroutine("Normal4At1");
        StopCoroutine("Normal4Mv");
        StopCoroutine("Normal4AttackThread");
    }
    private IEnumerator Normal4()
    {
        //登場時の動き
        Move(transform.position, new Vector2(0, 3f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("Normal4Mv");
        while (true)
        {
            // Each 4 s half starts Normal4At1 and one attack thread, and the second half flips the
            // turn direction. The attack thread takes 2.2 s and Normal4At1 takes about 2.33 s, so
            // both finish before the next half begins.
            StartCoroutine("Normal4At1");
            StartCoroutine("Normal4AttackThread", true);
            yield return new WaitForSeconds(4.0f);
            StartCoroutine("Normal4At1");
            StartCoroutine("Normal4AttackThread", false);
            yield return new WaitForSeconds(4.0f);
        }
    }
    private IEnumerator Normal4AttackThread(bool LeftTurn)
    {
        // Four volleys alternate red and purple toward one side, followed by a 0.8 s gap and then
        // four volleys toward the other side.
        Normal4FranShot(LeftTurn, ShotAInfo.Color.RED);
        yield return new WaitForSeconds(0.2f);
        Normal4FranShot(LeftTurn, ShotAInfo.Color.PURPLE);
        yield return new WaitForSeconds(0.2f);
        Normal4FranShot(LeftTurn, ShotAInfo.Color.RED);
        yield return new WaitForSeconds(0.2f);
        Normal4FranShot(LeftTurn, ShotAInfo.Color.PURPLE);
        yield return new WaitForSeconds(0.8f);

        Normal4FranShot(!LeftTurn, ShotAInfo.Color.RED);
        yield return new WaitForSeconds(0.2f);
        Normal4FranShot(!LeftTurn, ShotAInfo.Color.PURPLE);
        yield return new WaitForSeconds(0.2f);
        Normal4FranShot(!LeftTurn, ShotAInfo.Color.RED);
        yield return new WaitForSeconds(0.2f);
        Normal4FranShot(!LeftTurn, ShotAInfo.Color.PURPLE);
        yield return new WaitForSeconds(0.2f);
    }
    private void Normal4FranShot(bool side, ShotAInfo.Color col)
    {
        int Dif_WayNum;
        float Dif_Speed;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                // The values match Normal2FranShot except for the Normal speed, which is 3.8 here
                // instead of 3.6.
                Dif_Speed = 2.5f;
                Dif_WayNum = 4;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.8f;
                Dif_WayNum = 8;
                break;
            default:
                Dif_Speed = 4.5f;
                Dif_WayNum = 12;
                break;
        }

        float SignSide;
        if (side) SignSide = -1;
        else SignSide = 1;
        ShotA[] FShot = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, col,
            transform.position, Dif_WayNum, 180f / Dif_WayNum, 10f, 60 * SignSide * 1f, -30, 0, Dif_Speed,
            ShotA.SDType.PLAYER, true, false, 0.6f, side);

        foreach (ShotA e in FShot)
        {
            e.FireShot(true);
        }
    }
    private IEnumerator Normal4At1()
    {
        Vector2 PosR;
        PosR = new Vector2(GameMaster.RandomRangef(1, 3), GameMaster.RandomRangef(1f, 2.5f));
        // One right-side circle spawns first, then three on the left 0.1 s apart, then five spread
        // across x from -2 to 2. The waits add up to 0.5 + 0.3 + 0.333333 + 0.5 + 0.7 ≈ 2.33 s.
        FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(PosR, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
        Frandle_Normal_U.Nor4 n1 = new Frandle_Normal_U.Nor4();
        enemy.SetUniqueAction(n1);
        enemy.startEnemy();
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 3; i++)
        {
            Vector2 Pos;
            Pos = new Vector2(GameMaster.RandomRangef(-3, -1), GameMaster.RandomRangef(1f, 2.5f));
            enemy = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            n1 = new Frandle_Normal_U.Nor4();
            enemy.SetUniqueAction(n1);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.333333f);
        for (int i = 0; i < 5; i++)
        {
            Vector2 Pos;
            Pos = new Vector2(GameMaster.RandomRangef(-2, 2), GameMaster.RandomRangef(1f, 2.5f));
            enemy = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            n1 = new Frandle_Normal_U.Nor4();
            enemy.SetUniqueAction(n1);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.7f);
    }
    private IEnumerator Normal4Mv()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            RandomMoveTo(new Vector2(0, 3), new Vector2(1, 0.5f), 2f, BaseEnemy.MovingOrder.moveType.OutSine);
            yield return new WaitForSeconds(2);
        }
    }
    #endregion

    /// <summary>
    /// 通常攻撃テスト
    /// </summary>
    #region 通常攻撃テスト
    private void StartTest()
    {
        StartCoroutine("Test");
    }
    private void StopTest()
    {
        // Unlike the other Stop methods, this one deletes every enemy and bullet outright instead
        // of calling AttackEndExec.
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Test");
    }
    private IEnumerator Test()
    {
        while (true)
        {
            // Every 0.3 s this fires 13 red kunai with trails. spd rises by 2 per bullet, so the
            // third SetShotData argument runs 0, 2, ..., 24 across the volley.
            ShotA[] shot01 = BulletFactory.CreateNWay(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, transform.position, 13, 5, 4, 4, 0, 90, null, ShotA.SDType.PLAYER, true, false);
            float spd = 0f;
            foreach (ShotA s in shot01)
            {
                s.AddTrail(Color.red);
                s.SetShotData(2, 6, spd, 0, 0, 0, ShotA.SDType.PLAYER);
                s.FireShot();
                spd += 2;
            }
            yield return new WaitForSeconds(0.3f);
        }
    }
    #endregion

    /// <summary>
    /// スペルカード３
    /// </summary>
    #region スペルカード３
    private void StartWallBomber()
    {
        StartCoroutine("WallBomber");
    }
    private void StopWallBomber()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("WallBomber");
        StopCoroutine("WallBomberThread");
        StopCoroutine("WallBomberEnemyFamilia");
        StopCoroutine("WallBomberMv");
    }
    private IEnumerator WallBomber()
    {
        //登場時の動き
        Move(transform.position, new Vector2(0, 3f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("WallBomberMv");
        while (true)
        {
            // Two WallBomberThread runs start together, mirrored by Lside 1 and -1. After 2.5 s
            // comes the familiar burst, which lasts 12 * 0.1 = 1.2 s and so fits inside the
            // remaining 1.5 s of the 4 s cycle.
            StartCoroutine("WallBomberThread", 1f);
            StartCoroutine("WallBomberThread", -1f);
            yield return new WaitForSeconds(2.5f);
            StartCoroutine("WallBomberEnemyFamilia");
            yield return new WaitForSeconds(1.5f);
        }
    }
    private IEnumerator WallBomberEnemyFamilia()
    {
        float angle = Tools.GetAngle(transform.position, STGManager.PlayerPosition);
        ShotAInfo.Color col = ShotAInfo.Color.RED;

        for(int i = 0; i < 12; i++)
        {
            // Twelve familiars alternate red and blue. Each Bara action aims within 60 degrees of
            // that familiar's angle to the player.
            switch (i % 2)
            {
                case 0:
                    col = ShotAInfo.Color.RED;
                    break;
                case 1:
                    col = ShotAInfo.Color.BLUE;
                    break;
            }
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            Frandle_WallBomber_U.Bara bomb = new Frandle_WallBomber_U.Bara(12, enemy.getAngleToPlayer() + GameMaster.RandomRangef(-60f, 60f), -36, 2f, 3, col);
            enemy.SetUniqueAction(bomb);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.1f);
        }
    }
    private IEnumerator WallBomberThread(float Lside)
    {
        for (int i = 0; i < 5; i++)
        {
            // Five magic circles leave the boss, one every 0.1 s, aimed at x = -5 * Lside (-5 for
            // Lside 1, 5 for Lside -1). Their targets step down through y values 2, 1, 0, -1 and
            // -2.
            WallBomberEmit(new Vector2(-5 * Lside, 2 - i * 1.0f));
            yield return new WaitForSeconds(0.1f);
        }
    }
    private void WallBomberEmit(Vector2 targetPosition)
    {
        // Each familiar spawns at the boss's current position and is given the target point
        // together with 3 as the first WB argument.
        FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
        Frandle_WallBomber_U.WB bomb = new Frandle_WallBomber_U.WB(3, targetPosition);
        enemy.SetUniqueAction(bomb);
        enemy.startEnemy();
    }
    private IEnumerator WallBomberMv()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            RandomMoveTo(new Vector2(0, 3), new Vector2(1, 0.5f), 2f, BaseEnemy.MovingOrder.moveType.OutSine);
            yield return new WaitForSeconds(2);
        }
    }
    #endregion
}
