/*
 * Runs a boss fight as a fixed script. MainThread steps through four non-spell phases, each
 * followed by a spell phase, with short invincible pauses between them. Each pattern has a Start
 * method that launches a root coroutine by string name. Its Stop method halts movement, calls
 * AttackEndExec, and stops the root and every helper coroutine it spawned by those same names, so
 * the names in StartCoroutine and StopCoroutine must stay in step. Rates and counts come from
 * switches on GameMaster.GameDifficulty: Easy and Normal are explicit, and every other value takes
 * the third set. Bullets and familiars come from BulletFactory and PoolEnemyFactory and get
 * per-pattern behaviours through SetUniqueAction.
 */
using Anım8or.BSpline;
using BezierSolution;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using YUME;
using YUME.Unique;

/// <summary>
/// 咲夜ボス
/// </summary>
public class Sakuya_Boss : BaseBoss
{
    #region メソッド

    /// <summary>
    /// メインスレッド
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator MainThread()
    {
        //ボス出現までゲーム一時停止
        STGManager.DeleteAllBulletTime(1.0f);
        // Together with the timed bullet clear above, this empties the field of enemies before the
        // talk scene opens.
        STGManager.DeleteAllEnemy();

        // Opens the pre-fight talk scene tied to this object. Nothing after the following yield
        // runs until whatever drives MainThread resumes it.
        TalkSceneManager.StartTalkScene(TalkSceneManager.eTalkScene.STAGE5_BOSS, this.gameObject, true);

        yield return null;  //フレーム待機挟まないと処理順でバグるので

        //登場前移動
        Move(transform.position, new Vector2(0, 3.5f), 1.0f);

        // Each bare yield return null in MainThread is a phase boundary. Control goes back to the
        // caller stepping this enumerator, and the next block runs only when that caller resumes
        // it, so the order of Start, Stop and status calls between yields defines the fight.
        yield return null;

        StartFinalRateDecrease();

        //出現演出　....タワーが下から生えてくるようにする
        m_StageManager.SendMessage("TowerRiseStart");

        //ボスパート開始
        STGManager.DeleteAllBulletFlag = false;
        // Built here with four entries. It is rebuilt with two-entry arrays during the pauses
        // before the third and fourth non-spell phases.
        createHPGauge(new float[] { 0.0f, 0.4f, 0.6f, 0.8f });
        // HP is reset at the start of every phase: 70000 for each non-spell phase, and 70000,
        // 50000, 50000 and 40000 for the four spells in order.
        SetHP(70000);
        
        //第一非スペルカード
        StartNormal1();

        yield return null;

        //小休止挟んでスペルカードチェンジ
        StopNormal1();
        // Invincibility covers each pause, and the next block clears it before the following
        // pattern starts. The pause length passed to NextStatusInvoke is 1.5 everywhere except 2.0
        // before the fourth non-spell.
        IsInvincible = true;
        NextStatusInvoke(1.5f);

        yield return null;

        //スペルカード1
        IsInvincible = false;
        SetHP(70000);
        // Every spell block follows one order: clear invincibility, reset HP, CutInStart, set
        // SpellAttack status, notify the stage manager, start the pattern. The closing block then
        // plays a sound, restores Normal status, notifies the stage manager and awards the spell
        // score.
        CutInStart();
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        // SendMessage finds its receiver by string name at run time. These strings must match
        // method names on the stage manager's object exactly, and the compiler does not check
        // them.
        m_StageManager.SendMessage("SakuyaSpellStart");

        StartCounterRipper();

        yield return null;

        StopCounterRipper();
        AudioManager.PlaySound("BossSpellOut");
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("SakuyaSpellEnd");
        // Spell scores in order are 5000, 4000, 5000 and 4000.
        GetSpellScore(5000);

        //第二非スペルカード
        IsInvincible = true;
        NextStatusInvoke(1.5f);

        yield return null;

        IsInvincible = false;
        SetHP(70000);
        StartNormal2();

        yield return null;

        //小休止挟んでスペルカードチェンジ
        StopNormal2();
        IsInvincible = true;
        NextStatusInvoke(1.5f);

        yield return null;

        //スペルカード2
        IsInvincible = false;
        SetHP(50000);
        CutInStart();
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("SakuyaSpellStart");

        StartLock();

        yield return null;

        StopLock();
        AudioManager.PlaySound("BossSpellOut");
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("SakuyaSpellEnd");
        GetSpellScore(4000);

        //第三非スペルカード
        IsInvincible = true;
        NextStatusInvoke(1.5f);

        yield return null;

        // The gauge is rebuilt during the pause, before invincibility is cleared and the third
        // non-spell pattern starts.
        createHPGauge(new float[] { 0.0f, 0.6f });

        IsInvincible = false;
        SetHP(70000);
        StartNormal3();

        yield return null;

        //小休止挟んでスペルカードチェンジ
        StopNormal3();
        IsInvincible = true;
        NextStatusInvoke(1.5f);

        yield return null;

        //スペルカード3
        IsInvincible = false;
        SetHP(50000);
        CutInStart();
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("SakuyaSpellStart");
        StartFlashRipper();

        yield return null;

        StopFlashRipper();
        AudioManager.PlaySound("BossSpellOut");
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("SakuyaSpellEnd");

        GetSpellScore(5000);

        //第四非スペルカード
        IsInvincible = true;
        NextStatusInvoke(2.0f);  //ちょっと長めに取る

        yield return null;

        createHPGauge(new float[] { 0.0f, 0.4f });

        IsInvincible = false;
        SetHP(70000);
        StartNormal4();

        yield return null;

        //小休止挟んでスペルカードチェンジ
        StopNormal4();
        IsInvincible = true;
        NextStatusInvoke(1.5f);

        yield return null;

        //スペルカード4
        IsInvincible = false;
        SetHP(40000);
        CutInStart();
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("SakuyaSpellStart");
        StartSplashRipper();

        yield return null;

        StopSplashRipper();
        AudioManager.PlaySound("BossSpellOut");
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("SakuyaSpellEnd");

        GetSpellScore(4000);

        //死亡演出
        IsInvincible = true;

        // DeadThread is started, not yielded on, so MainThread carries straight on and sends the
        // finish message in the same frame.
        StartCoroutine(DeadThread());

        m_StageManager.SendMessage("SakuyaFininsh");
    }

    /// <summary>
    /// 死亡演出 オーバーライド用
    /// </summary>
    protected override void BossExplosionFunc()
    {
        // Items drop when the game has not been continued, or whenever the config flag is set,
        // whatever the continue state.
        if (!GameMaster.IsContinued || GameMaster.gameConfig.TrueBossInvariablyComeIn)
        {
            // Four big items form a 2 by 2 square at offsets (−1,0), (1,0), (−1,−1) and (1,−1).
            // Each type sits on one diagonal: BG at top-left and bottom-right, HP at top-right and
            // bottom-left.
            ItemFactory.CreateBigItem(getPosition() + new Vector2(-1.0f, 0.0f), ItemFactory.eBigItemType.BG);
            ItemFactory.CreateBigItem(getPosition() + new Vector2(1.0f, 0.0f), ItemFactory.eBigItemType.HP);
            ItemFactory.CreateBigItem(getPosition() + new Vector2(-1.0f, -1.0f), ItemFactory.eBigItemType.HP);
            ItemFactory.CreateBigItem(getPosition() + new Vector2(1.0f, -1.0f), ItemFactory.eBigItemType.BG);
        }
    }
    
    /// <summary>
    /// ナイフ剣幕スペル1開始
    /// </summary>
    private void StartCounterRipper()
    {
        // Started by string name so StopCounterRipper can stop it by the same name. Unity's string
        // form of StopCoroutine works with coroutines started through the string form.
        StartCoroutine("CounterRipper");
    }

    /// <summary>
    /// ナイフ剣幕スペル1終了
    /// </summary>
    private void StopCounterRipper()
    {
        StopAllMove();
        AttackEndExec();
        // CounterRipper itself only lives through its 1.5 second entry. Stopping it by name covers
        // a spell that ends during that entry, before it has started the two threads below. The
        // other Stop methods stop their roots for the same reason.
        StopCoroutine("CounterRipper");
        StopCoroutine("CounterRipperThread");
        StopCoroutine("CounterRipperMove");
    }

    /// <summary>
    /// ナイフ剣幕スペル1本体
    /// </summary>
    /// <returns></returns>
    private IEnumerator CounterRipper()
    {
        // The 1.5 passed to Move equals the wait that follows, so the checker and the threads are
        // created once that move's time has run out.
        Move(transform.position, new Vector2(0, 3.5f), 1.5f);

        yield return new WaitForSeconds(1.5f);

        //CB_Checker
        Sakuya_CounterRipper_U.BallChecker MC = new Sakuya_CounterRipper_U.BallChecker(this.gameObject);
        // A VOID familiar at the origin carries the BallChecker, which holds this boss's
        // GameObject. It is created before the shooting thread starts.
        FamiliarEnemy checker = PoolEnemyFactory.CreateFamiliarEnemy(Vector3.zero, PoolEnemyFactory.OEType.VOID);
        checker.SetUniqueAction(MC);
        checker.startEnemy();

        // CounterRipper ends right after this line. The shooting and moving threads loop forever
        // and run side by side until StopCounterRipper stops them.
        StartCoroutine("CounterRipperThread");
        StartCoroutine("CounterRipperMove");
    }

    /// <summary>
    /// カウンターリッパー本体
    /// </summary>
    /// <returns></returns>
    private IEnumerator CounterRipperThread()
    {
        float Dif_Span;
        float Dif_Speed;

        // Easy fires a volley every 0.9 s at speed 2.3, Normal every 0.7 s at 3.8, and any other
        // difficulty every 0.5 s at 5.0.
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Span = 0.9f;
                Dif_Speed = 2.3f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Span = 0.7f;
                Dif_Speed = 3.8f;
                break;

            default:
                Dif_Span = 0.5f;
                Dif_Speed = 5.0f;
                break;
        }

        while (true)
        {
            // Volleys alternate sides. The ranges −30..−10 and 190..210 mirror each other across
            // the vertical axis (180 − (−20) = 200), so each side is hit once every 2 × Dif_Span
            // seconds, 1.8 s on Easy.
            CounterRipperShoot(Dif_Speed, GameMaster.RandomRangef(-30.0f, -10.0f));
            yield return new WaitForSeconds(Dif_Span);
            CounterRipperShoot(Dif_Speed, GameMaster.RandomRangef(190.0f, 210.0f));
            yield return new WaitForSeconds(Dif_Span);
        }
    }

    /// <summary>
    /// 射撃関数
    /// </summary>
    /// <param name="Speed"></param>
    /// <param name="Angle"></param>
    private void CounterRipperShoot(float Speed, float Angle)
    {
        // Builds a row of 3 knives 0.2 apart. Only Angle and Speed change between calls; every
        // other value is the same for each volley and difficulty.
        ShotA[] shotA = BulletFactory.CreateParallelShot(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.PURPLE, getPosition(), 3, 0.2f, 12, Angle, -36, 0, Speed, ShotA.SDType.ABSOLUTE, true);

        foreach (ShotA e in shotA)
        {
            // Every knife gets its own Counter instance, attached before FireShot.
            e.SetUniqueAction(new Sakuya_CounterRipper_U.Counter());
            e.FireShot();
        }
    }

    /// <summary>
    /// カウンターリッパー移動部
    /// </summary>
    /// <returns></returns>
    private IEnumerator CounterRipperMove()
    {
        // One pass takes 8 seconds in four steps: charge effect, 1 s wait, a 0.01 s move at height
        // 3.5, then another 1 s wait. The x targets cycle around 0, +1, 0 and −1, each jittered by
        // up to ±0.5.
        while (true)
        {
            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            // A 0.01 duration makes each reposition all but instant, so the boss snaps rather than
            // glides between firing spots.
            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f), 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.0f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f) + 1.0f, 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.0f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f), 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.0f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f) - 1.0f, 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.0f);        
        }
    }

    /// <summary>
    /// フラッシュリッパー開始
    /// </summary>
    private void StartFlashRipper()
    {
        // Started by name. The two helpers it spawns are stopped by name in StopFlashRipper along
        // with it.
        StartCoroutine("FlashRipper");
    }

    /// <summary>
    /// フラッシュリッパー終了
    /// </summary>
    private void StopFlashRipper()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("FlashRipper");
        StopCoroutine("FlashRipperFamiliarThread");
        StopCoroutine("FlashRipperThread");
    }

    /// <summary>
    /// フラッシュリッパー本体
    /// </summary>
    /// <returns></returns>
    private IEnumerator FlashRipper()
    {
        // MainThread has just cleared IsInvincible. This sets it again for the 1.5 s entry move
        // and clears it before the first burst.
        IsInvincible = true;

        Move(transform.position, new Vector2(0, 3.5f), 1.5f);

        yield return new WaitForSeconds(1.5f);

        IsInvincible = false;

        // One FlashParent is shared by the whole spell. Every FlashRipperThread registers its
        // knives with it, and the loop below calls FlashOrder on it.
        Sakuya_FlashRipper_U.FlashParent FP = new Sakuya_FlashRipper_U.FlashParent();

        StartCoroutine("FlashRipperFamiliarThread");

        while (true)
        {
            EmitChargeEffect();
            // Each 1.5 s cycle starts a fresh burst thread. One second later it snaps the boss to
            // a random x in −1..1 and calls FlashOrder. A burst spreads its shots over 0.8 s
            // (Normal: 6 shots 0.133 s apart, the last at 0.667 s), so every knife of the burst is
            // registered before FlashOrder runs.
            StartCoroutine("FlashRipperThread", FP);
            yield return new WaitForSeconds(1);
            Move(transform.position, new Vector2(GameMaster.RandomRangef(-1.0f, 1.0f), 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);
            FP.FlashOrder();
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Spawns one circle familiar per second with an FB behaviour. With n counting spawns and Mathf
    /// taking radians, x = 3.5·sin(3n) stays within ±3.5 and y = 3 + cos(n) within 2..4. For
    /// example, n = 1 gives about (0.49, 3.54) and n = 2 about (−0.98, 2.58).
    /// </summary>
    IEnumerator FlashRipperFamiliarThread()
    {
        float an = 0;
        while (true)
        {
            an++;
            Sakuya_FlashRipper_U.FB Fb = new Sakuya_FlashRipper_U.FB();
            FamiliarEnemy Fe = PoolEnemyFactory.CreateFamiliarEnemy(new Vector2(3.5f * Mathf.Sin(an * 3.0f), 3.0f + Mathf.Cos(an)), PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            Fe.SetUniqueAction(Fb);
            Fe.startEnemy();

            yield return new WaitForSeconds(1.0f);
        }

    }

    /// <summary>
    /// フラッシュリッパー本体
    /// </summary>
    /// <returns></returns>
    private IEnumerator FlashRipperThread(Sakuya_FlashRipper_U.FlashParent FP)
    {
        int Dif_Num;
        float Dif_Speed;

        // Easy fires 4 knives at speed 3.5, Normal 6 at 5.0, and others 8 at 6.5. The loop's wait
        // divides 0.8 s evenly among them.
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Num = 4;
                Dif_Speed = 3.5f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Num = 6;
                Dif_Speed = 5.0f;
                break;

            default:
                Dif_Num = 8;
                Dif_Speed = 6.5f;
                break;
        }

        float angle = 0;

        for (int i = 0; i < Dif_Num; i++)
        {
            // Even-numbered shots draw from 0..20 and odd ones from −20..0, so consecutive knives
            // swing to opposite sides.
            if (i % 2 == 0)
            {
                angle = GameMaster.RandomRangef(0.0f, 20.0f);
            }
            else
            {
                angle = GameMaster.RandomRangef(0.0f, -20.0f);
            }

            FlashRipperShoot(FP, Dif_Speed, angle);
            yield return new WaitForSeconds(0.8f / Dif_Num);
        }
    }

    /// <summary>
    /// Creates one blue knife at the boss and gives it a new Flasher. The Flasher is registered
    /// with the shared parent before firing, which links every knife of the burst to the object
    /// FlashRipper later calls FlashOrder on.
    /// </summary>
    private void FlashRipperShoot(Sakuya_FlashRipper_U.FlashParent P, float Speed, float Angle)
    {
        ShotA Shot = BulletFactory.CreateShotA(getPosition(), BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.BLUE);
        Sakuya_FlashRipper_U.Flasher flash = new Sakuya_FlashRipper_U.Flasher();
        Shot.SetUniqueAction(flash);
        P.setFlasher(flash);
        // Unlike the ring and row patterns above, this knife is set up with SDType.PLAYER rather
        // than ABSOLUTE.
        Shot.SetFirstShotData(Speed, Angle, 0, 0, default, ShotA.SDType.PLAYER, true);

        Shot.FireShot();
    }

    /// <summary>
    /// 速さランダム開始
    /// </summary>
    private void StartLock()
    {
        StartCoroutine("Lock");
    }

    /// <summary>
    /// 速さランダム終了
    /// </summary>
    private void StopLock()
    {
        // Stops the root and all three helpers by name. LockFamiWays has usually finished already,
        // since it ends one frame after it starts.
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Lock");
        StopCoroutine("LockShoot");
        StopCoroutine("LockMove");
        StopCoroutine("LockFamiWays");
    }


    /// <summary>
    /// らんだむすぴ～during
    /// </summary>
    /// <returns></returns>
    private IEnumerator Lock()
    {
        // LockFamiWays starts during the entry move, not after it, so its two familiars appear
        // while the boss is still moving. Shooting and movement begin after the 1.5 s wait.
        Move(transform.position, new Vector2(0, 3.5f), 1.5f);

        StartCoroutine("LockFamiWays");

        yield return new WaitForSeconds(1.5f);

        StartCoroutine("LockShoot");
        StartCoroutine("LockMove");
    }

    /// <summary>
    /// そーと
    /// </summary>
    /// <returns></returns>
    private IEnumerator LockShoot()
    {
        // Easy creates a volley every 1.8 s at speed 2.6, Normal every 1.3 s at 4, and others
        // every 0.9 s at 5.5.
        float Dif_Span;
        float Dif_Speed;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Span = 1.8f;
                Dif_Speed = 2.6f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Span = 1.3f;
                Dif_Speed = 4f;
                break;

            default:
                Dif_Span = 0.9f;
                Dif_Speed = 5.5f;
                break;
        }

        // With this extra 0.5 s, the first volley comes 2 seconds after Lock starts.
        yield return new WaitForSeconds(0.5f);

        float Angle = 45f;

        // One cycle offsets the aim by +45, 0, −45 and 0 degrees and takes 4 × Dif_Span seconds.
        // LockCreate turns each offset into an absolute angle.
        while (true)
        {
            LockCreate(getPosition(), Angle, Dif_Speed);
            yield return new WaitForSeconds(Dif_Span);
            LockCreate(getPosition(), 0, Dif_Speed);
            yield return new WaitForSeconds(Dif_Span);
            LockCreate(getPosition(), -Angle, Dif_Speed);
            yield return new WaitForSeconds(Dif_Span);
            LockCreate(getPosition(), 0, Dif_Speed);
            yield return new WaitForSeconds(Dif_Span);
        }
    }

    /// <summary>
    /// Creates two magic-circle familiars at the boss, each with an UpperShooter given a mirrored
    /// point, (4, −4.2) and (−4, −4.2). The coroutine then ends after one more frame.
    /// </summary>
    private IEnumerator LockFamiWays()
    {
        FamiliarEnemy Fami = PoolEnemyFactory.CreateFamiliarEnemy(getPosition(), PoolEnemyFactory.OEType.MAGIC_CIRCLE);
        Sakuya_Lock_U.UpperShooter US = new Sakuya_Lock_U.UpperShooter(new Vector2(4, -4.2f));
        Fami.SetUniqueAction(US);
        Fami.startEnemy();

        Fami = PoolEnemyFactory.CreateFamiliarEnemy(getPosition(), PoolEnemyFactory.OEType.MAGIC_CIRCLE);
        US = new Sakuya_Lock_U.UpperShooter(new Vector2(-4, -4.2f));
        Fami.SetUniqueAction(US);
        Fami.startEnemy();

        yield return null;
    }

    /// <summary>
    /// One volley. A VOID familiar at the origin runs a VFChecker built from 1.5 and the speed.
    /// Three circle familiars then get VolcaronaFire behaviours, and all three take the list from
    /// that same checker's getClist.
    /// </summary>
    private void LockCreate(Vector2 Pos, float Angle, float Speed)
    {
        //速さチェック
        FamiliarEnemy Fami = PoolEnemyFactory.CreateFamiliarEnemy(Vector2.zero, PoolEnemyFactory.OEType.VOID);
        Sakuya_Lock_U.VFChecker VFC = new Sakuya_Lock_U.VFChecker(1.5f, Speed);
        Fami.SetUniqueAction(VFC);
        Fami.startEnemy();

        // The player angle is added to the offset. For example, with the player at 270 and an
        // offset of 45, the centre is 315 and the three fires go out at 310, 315 and 320.
        Angle += getAngleToPlayer();

        for (int i = -1; i <= 1; i++)
        {
            //VF本体
            Fami = PoolEnemyFactory.CreateFamiliarEnemy(getPosition(), PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            Sakuya_Lock_U.VolcaronaFire VF = new Sakuya_Lock_U.VolcaronaFire(4, Angle + 5 * i, VFC.getClist());
            Fami.SetUniqueAction(VF);
            Fami.startEnemy();
        }
    }

    /// <summary>
    /// ロック移動部
    /// </summary>
    /// <returns></returns>
    private IEnumerator LockMove()
    {
        // Same shape as CounterRipperMove, but with 1.5 s waits after each move and ±1.4 offsets,
        // so one pass takes 10 seconds.
        while (true)
        {
            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f), 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.5f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f) + 1.4f, 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.5f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f), 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.5f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f) - 1.4f, 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// ノーマル1開始
    /// </summary>
    private void StartNormal1()
    {
        StartCoroutine("Normal1");
    }

    /// <summary>
    /// ノーマル1終了
    /// </summary>
    private void StopNormal1()
    {
        // Normal1 spawns five helpers, and all are stopped here, including NormalMV, the mover
        // every non-spell phase uses.
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal1");
        StopCoroutine("Normal1KnifeThread");
        StopCoroutine("Normal1ParallelThread");
        StopCoroutine("Normal1SeriesThread");
        StopCoroutine("Normal1SakuyaKnife");
        StopCoroutine("NormalMV");
    }

    /// <summary>
    /// ノーマル1本体
    /// </summary>
    /// <returns></returns>
    private IEnumerator Normal1()
    {
        Move(transform.position, new Vector2(0, 3.5f), 1.5f);

        yield return new WaitForSeconds(1.5f);

        StartCoroutine("Normal1KnifeThread");
        StartCoroutine("NormalMV");

        // The knife thread and mover start once, while both edge walls restart every 6 seconds.
        // Each wall spaces its shots 5 / Dif_Num s apart, so a wall lasts 5 s and finishes about 1
        // s before the next restart.
        while (true)
        {
            StartCoroutine("Normal1ParallelThread");
            StartCoroutine("Normal1SeriesThread");
            yield return new WaitForSeconds(6.0f);
        }
    }

    /// <summary>
    /// ノーマル1ナイフスレッド
    /// </summary>
    /// <returns></returns>
    private IEnumerator Normal1KnifeThread()
    {

        while (true)
        {
            // Alternates the argument every 3 s, so fans switch between the +40 and −40 sides of
            // the player. Each call fires 4 waves over about 1.2 s.
            StartCoroutine("Normal1SakuyaKnife", true);
            yield return new WaitForSeconds(3.0f);
            StartCoroutine("Normal1SakuyaKnife", false);
            yield return new WaitForSeconds(3.0f);
        }

    }

    /// <summary>
    /// Fires four fans of knives centred 40 degrees to one side of the player, with LR choosing the
    /// side. The player angle is read once, so all four waves share the same centre even if the
    /// player moves.
    /// </summary>
    private IEnumerator Normal1SakuyaKnife(bool LR)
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
                Dif_Speed = 3.5f;
                Dif_WayNum = 5;
                break;

            default:
                Dif_Speed = 4.0f;
                Dif_WayNum = 7;
                break;
        }

        float LRAngle;

        if (LR)
        {
            LRAngle = 1;
        }
        else
        {
            LRAngle = -1;
        }

        float Angle = getAngleToPlayer();

        for (int i = 0; i < 4; i++)
        {
            // The fan always spans 90 degrees. Spacing 90 / (Dif_WayNum − 1) gives 45° for Easy's
            // 3 ways and 22.5° for Normal's 5, so Dif_WayNum must stay above 1. Speed drops 5% per
            // wave; on Normal that is 3.5, 3.325, 3.15 and 2.975.
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.ORANGE, getPosition(), Dif_WayNum, 90.0f / (Dif_WayNum - 1), Dif_Speed * (1 - i * 0.05f), Angle + 40.0f * LRAngle, 0, 0, default, ShotA.SDType.ABSOLUTE, false, false, 0.6f, LR);

            yield return new WaitForSeconds(0.3f);
        }
    }


    /// <summary>
    /// Spawns Dif_Num rows of 4 purple knives from alternating edges of the field, each at a random
    /// height in −3.5..3.
    /// </summary>
    private IEnumerator Normal1ParallelThread()
    {
        float Dif_Speed;
        int Dif_Num;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.0f;
                Dif_Num = 9;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 2.4f;
                Dif_Num = 16;
                break;

            default:
                Dif_Speed = 3.2f;
                Dif_Num = 22;
                break;
        }

        Vector2 Pos = Vector2.zero;
        float Angle = 0.0f;

        for (int i = 0; i < Dif_Num; i++)
        {
            // Even shots start at x = −6 aiming within −40..30, and odd shots at x = 6 within
            // 150..220. The right-hand range is the left one mirrored: 180 − 30 = 150 and 180 −
            // (−40) = 220.
            if (i % 2 == 0)
            {
                Pos.x = -6;
                Angle = GameMaster.RandomRangef(-40.0f, 30.0f);
            }
            else
            {
                Pos.x = 6;
                Angle = GameMaster.RandomRangef(150.0f, 220.0f);
            }

            Pos.y = GameMaster.RandomRangef(-3.5f, 3f);

            ShotA[] Bullet = BulletFactory.CreateParallelShot(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.PURPLE, Pos, 4, 0.25f, Dif_Speed, Angle, 0, 0);

            foreach (ShotA S in Bullet)
            {
                S.DeleteOverField = 1.8f;
                S.FireShot();
            }

            // A wait of 5 / Dif_Num spreads the count over 5 s: Easy 9 rows every 0.556 s, Normal
            // 16 every 0.3125 s, others 22 every 0.227 s.
            yield return new WaitForSeconds(5.0f / Dif_Num);
        }
    }

    /// <summary>
    /// Same edge-alternating layout and 5 second span as Normal1ParallelThread. Each spawn is a
    /// 3-kunai series instead of a row, with 16, 25 or 38 spawns.
    /// </summary>
    private IEnumerator Normal1SeriesThread()
    {
        float Dif_Speed;
        int Dif_Num;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.4f;
                Dif_Num = 16;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.1f;
                Dif_Num = 25;
                break;

            default:
                Dif_Speed = 4.2f;
                Dif_Num = 38;
                break;
        }

        Vector2 Pos = Vector2.zero;
        float Angle = 0.0f;

        for (int i = 0; i < Dif_Num; i++)
        {
            if (i % 2 == 0)
            {
                Pos.x = -6;
                Angle = GameMaster.RandomRangef(-40.0f, 30.0f);
            }
            else
            {
                Pos.x = 6;
                Angle = GameMaster.RandomRangef(150.0f, 220.0f);
            }

            Pos.y = GameMaster.RandomRangef(-3.5f, 3f);

            ShotA[] Bullet = BulletFactory.CreateSeriesShot(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, Pos, 3, 0.0666666f, Dif_Speed, Angle, 0, 0);

            foreach (ShotA S in Bullet)
            {
                S.DeleteOverField = 1.8f;
                S.FireShot();
            }

            yield return new WaitForSeconds(5.0f / Dif_Num);
        }
    }


    /// <summary>
    /// Waits 1 s, then calls RandomMoveTo every 2 s with centre (0, 3.5) and (1, 0.5). The move
    /// length of 2.0 equals the wait, so moves follow one another without an idle gap.
    /// </summary>
    private IEnumerator NormalMV()
    {
        yield return new WaitForSeconds(1.0f);

        while (true)
        {
            RandomMoveTo(new Vector2(0, 3.5f), new Vector2(1.0f, 0.5f), 2.0f, BaseEnemy.MovingOrder.moveType.OutSine);
            yield return new WaitForSeconds(2.0f);
        }
    }

    private void StartNormal2()
    {
        StartCoroutine("Normal2");
    }

    /// <summary>
    /// Normal2ParallelThread is started twice, once per side, under the single name stopped here.
    /// </summary>
    private void StopNormal2()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal2");
        StopCoroutine("Normal2SakuyaKnife");
        StopCoroutine("Normal2ParallelThread");
        StopCoroutine("NormalMV");
    }

    private IEnumerator Normal2()
    {
        Move(transform.position, new Vector2(0, 3.5f), 1.5f);

        yield return new WaitForSeconds(1.5f);

        // Two copies of the edge thread run from x = −6 and x = 6. Each keeps its own Angle
        // starting at 0, so the two sides stay in step.
        StartCoroutine("Normal2SakuyaKnife");
        StartCoroutine("Normal2ParallelThread", new Vector2(-6.0f, 0));
        StartCoroutine("Normal2ParallelThread", new Vector2(6.0f, 0));

        StartCoroutine("NormalMV");
    }


    private IEnumerator Normal2SakuyaKnife()
    {
        float Dif_Speed;
        float Dif_Span;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 1.6f;
                Dif_Span = 50.0f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 2.7f;
                Dif_Span = 34.0f;
                break;

            default:
                Dif_Speed = 3.5f;
                Dif_Span = 20.0f;
                break;
        }


        float Angle = 0.0f;


        while (true)
        {
            BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, getPosition(), 5, 0.2f, Dif_Speed, Angle, 0, 0);
            // The step and the wait are linked: the wait is Dif_Span / 350 s, so the spray turns
            // at 350 degrees per second on every difficulty and only the step size changes. Normal
            // steps 34° every 0.097 s, Easy 50° every 0.143 s.
            Angle += Dif_Span;
            yield return new WaitForSeconds(Dif_Span / 350.0f);
        }
    }


    private IEnumerator Normal2ParallelThread(Vector2 Pos)
    {
        float Dif_Speed;
        float Dif_Span;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 1.4f;
                Dif_Span = 57.0f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 2.4f;
                Dif_Span = 38.0f;
                break;

            default:
                Dif_Speed = 3.0f;
                Dif_Span = 22.0f;
                break;
        }


        float Angle = 0.0f;
        float Ypos = Pos.y;

        while (true)
        {
            // Mathf.Sin takes radians, and Angle grows in degrees, so each step samples the sine
            // at a large jump. The emitter's y still stays within Ypos ± 1.
            Pos.y = Ypos + Mathf.Sin(Angle);

            ShotA[] Bullet = BulletFactory.CreateParallelShot(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.ORANGE, Pos, 5, 0.2f, Dif_Speed, Angle, 0, 0, default, ShotA.SDType.ABSOLUTE, true, true);

            foreach (ShotA S in Bullet)
            {
                S.DeleteOverField = 1.8f;
                S.FireShot();
            }

            Angle += Dif_Span;
            // As in Normal2SakuyaKnife, the wait is proportional to the step, here giving 370
            // degrees per second. Normal steps 38° every 0.103 s.
            yield return new WaitForSeconds(Dif_Span / 370.0f);
        }
    }


    private void StartNormal3()
    {
        StartCoroutine("Normal3");
    }

    private void StopNormal3()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal3");
        StopCoroutine("Normal3SakuyaKnife");
        StopCoroutine("Normal3SakuyaKnife2");
        StopCoroutine("NormalMV");
    }

    private IEnumerator Normal3()
    {
        Move(transform.position, new Vector2(0, 3.5f), 1.5f);

        yield return new WaitForSeconds(1.5f);

        StartCoroutine("Normal3SakuyaKnife");
        StartCoroutine("Normal3SakuyaKnife2");

        StartCoroutine("NormalMV");
    }


    private IEnumerator Normal3SakuyaKnife()
    {
        float Dif_Speed;
        int Dif_WayNum;
        float Dif_UnderSpan;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.2f;
                Dif_WayNum = 10;
                Dif_UnderSpan = 400.0f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 2.5f;
                Dif_WayNum = 15;
                Dif_UnderSpan = 600.0f;
                break;

            default:
                Dif_Speed = 3.0f;
                Dif_WayNum = 20;
                Dif_UnderSpan = 800.0f;
                break;
        }


        float Angle = 0.0f;
        float Span = (360.0f / Dif_WayNum);

        while (true)
        {
            BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, getPosition(), 5, 0.2f, Dif_Speed, Angle, 0, 0);
            // Each step is one ring slot plus 30% of a slot spread over a full turn. After
            // Dif_WayNum shots the ring has turned 360 + 0.3 × Span degrees; for Normal, Span 24
            // gives 24.48° steps and a 7.2° drift per turn.
            Angle += Span + (Span * 0.3f) / Dif_WayNum;
            // The wait is Span / Dif_UnderSpan: Easy 36/400 = 0.09 s, Normal 24/600 = 0.04 s,
            // others 18/800 = 0.0225 s.
            yield return new WaitForSeconds(Span / Dif_UnderSpan);
        }
    }

    /// <summary>
    /// Fires two volleys 180 degrees apart per step. Because the angle is decreased, it turns the
    /// opposite way to Normal3SakuyaKnife. Normal uses Span 25.71 and waits about 0.069 s.
    /// </summary>
    private IEnumerator Normal3SakuyaKnife2()
    {
        float Dif_Speed;
        int Dif_WayNum;
        float Dif_UnderSpan;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.7f;
                Dif_WayNum = 9;
                Dif_UnderSpan = 250.0f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.9f;
                Dif_WayNum = 14;
                Dif_UnderSpan = 375.0f;
                break;

            default:
                Dif_Speed = 5.0f;
                Dif_WayNum = 18;
                Dif_UnderSpan = 500.0f;
                break;
        }


        float Angle = 0.0f;
        float Span = (360.0f / Dif_WayNum);

        while (true)
        {
            BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.PURPLE, getPosition(), 5, 0.2f, Dif_Speed, Angle, 0, 0);
            BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.PURPLE, getPosition(), 5, 0.2f, Dif_Speed, Angle + 180.0f, 0, 0);
            Angle -= Span + (Span * 0.3f) / Dif_WayNum;
            yield return new WaitForSeconds(Span / Dif_UnderSpan);
        }
    }


    private void StartNormal4()
    {
        StartCoroutine("Normal4");
    }

    private void StopNormal4()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal4");
        StopCoroutine("Normal4SakuyaKnife");
        StopCoroutine("Normal4SeriesThread");
        StopCoroutine("NormalMV");
    }

    /// <summary>
    /// Same setup as Normal2, with the edge threads replaced by Normal4SeriesThread.
    /// </summary>
    private IEnumerator Normal4()
    {
        Move(transform.position, new Vector2(0, 3.5f), 1.5f);

        yield return new WaitForSeconds(1.5f);


        StartCoroutine("Normal4SakuyaKnife");
        StartCoroutine("Normal4SeriesThread", new Vector2(-6.0f, 0));
        StartCoroutine("Normal4SeriesThread", new Vector2(6.0f, 0));

        StartCoroutine("NormalMV");
    }


    private IEnumerator Normal4SakuyaKnife()
    {
        float Dif_Speed;
        int Dif_WayNum;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.0f;
                Dif_WayNum = 8;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 2.5f;
                Dif_WayNum = 14;
                break;

            default:
                Dif_Speed = 3.0f;
                Dif_WayNum = 20;
                break;
        }

        float Angle = 0.0f;
        float Span = (360.0f / Dif_WayNum);

        while (true)
        {
            BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, getPosition(), 5, 0.2f, Dif_Speed, Angle, 0, 0);
            Angle += Span + (Span * 0.3f) / Dif_WayNum;
            // Unlike Normal3, the divisor is fixed at 800, so the wait shrinks as ways rise: Easy
            // 45/800 ≈ 0.056 s, Normal 25.71/800 ≈ 0.032 s, others 18/800 = 0.0225 s.
            yield return new WaitForSeconds(Span / 800.0f);
        }
    }

    /// <summary>
    /// Edge emitter like Normal2ParallelThread, but each step fires a 3-knife red series. It turns
    /// at 370 degrees per second again, with Normal stepping 33° every 0.089 s.
    /// </summary>
    private IEnumerator Normal4SeriesThread(Vector2 Pos)
    {
        float Dif_Speed;
        float Dif_Span;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.4f;
                Dif_Span = 44.0f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.3f;
                Dif_Span = 33.0f;
                break;

            default:
                Dif_Speed = 4.2f;
                Dif_Span = 22.0f;
                break;
        }


        float Angle = 0.0f;
        float Ypos = Pos.y;

        while (true)
        {
            Pos.y = Ypos + Mathf.Sin(Angle);

            ShotA[] Bullet = BulletFactory.CreateSeriesShot(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.RED, Pos, 3, 0.0666666f, Dif_Speed, Angle, 0, 0);

            foreach (ShotA S in Bullet)
            {
                S.DeleteOverField = 1.8f;
                S.FireShot();
            }

            Angle += Dif_Span;
            yield return new WaitForSeconds(Dif_Span / 370.0f);
        }
    }
    


    private void StartSplashRipper()
    {
        StartCoroutine("SplashRipper");
    }

    private void StopSplashRipper()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("SplashRipper");
        StopCoroutine("SplashRipperFamiliaThread");
        StopCoroutine("SplashRipperMove");
    }

    /// <summary>
    /// Difficulty is read before the entry move. The ring then fires every Dif_Span seconds from
    /// the boss's current position, which SplashRipperMove keeps changing: Easy 8 ways every 2 s,
    /// Normal 10 every 1.5 s, others 16 every 1 s.
    /// </summary>
    private IEnumerator SplashRipper()
    {
        int Dif_WayNum;
        float Dif_Speed;
        float Dif_Span;

        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_WayNum = 8;
                Dif_Speed = 3.2f;
                Dif_Span = 2.0f;
                break;

            case GameMaster.eDifficulty.Normal:
                Dif_WayNum = 10;
                Dif_Speed = 5.1f;
                Dif_Span = 1.5f;
                break;

            default:
                Dif_WayNum = 16;
                Dif_Speed = 7.0f;
                Dif_Span = 1.0f;
                break;
        }

        Move(transform.position, new Vector2(0, 3.5f), 1.5f);

        yield return new WaitForSeconds(1.5f);

        StartCoroutine("SplashRipperFamiliaThread");
        StartCoroutine("SplashRipperMove");

        while (true)
        {
            SplashRipperShoot(getPosition(), Dif_Speed, Dif_WayNum);
            yield return new WaitForSeconds(Dif_Span);
        }
    }

    private void SplashRipperShoot(Vector2 Position, float Speed, int WayNum)
    {
        // Builds a full ring of WayNum knives spaced 360 / WayNum apart (Normal 10 at 36°, others
        // 16 at 22.5°), using the fixed 12 and −38. Before firing, each knife gets a second set of
        // shot data: the difficulty speed, a random −5..5 angle and 0.9 × Speed, under
        // SDType.PLAYER.
        ShotA[] S = BulletFactory.CreateNWay(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.RED, Position, WayNum, (360.0f / WayNum), 12, 0, -38, 0, default, ShotA.SDType.PLAYER, true);

        foreach (ShotA A in S)
        {
            A.SetShotData(0.5f, Speed, GameMaster.RandomRangef(-5, 5), -1, 0, Speed * 0.9f, ShotA.SDType.PLAYER);
            A.FireShot();
        }
    }

    /// <summary>
    /// Every 0.4 s a circle familiar appears at the boss with an SR behaviour aimed at its own
    /// angle to the player plus a random ±60 degrees. That angle is read after creation, so it is
    /// measured from the spawn point.
    /// </summary>
    private IEnumerator SplashRipperFamiliaThread()
    {
        while (true)
        {
            FamiliarEnemy fami = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            Sakuya_SplashRipper_U.SR SR = new Sakuya_SplashRipper_U.SR(12, fami.getAngleToPlayer() + GameMaster.RandomRangef(-60, 60), -24, 2.0f);
            fami.SetUniqueAction(SR);
            fami.startEnemy();

            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// Same shape as CounterRipperMove with wider ±2 offsets; one pass takes 8 seconds.
    /// </summary>
    private IEnumerator SplashRipperMove()
    {
        while (true)
        {
            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f), 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.0f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f) + 2.0f, 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.0f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f), 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.0f);

            EmitChargeEffect();

            yield return new WaitForSeconds(1.0f);

            Move(transform.position, new Vector2(GameMaster.RandomRangef(-0.5f, 0.5f) - 2.0f, 3.5f), 0.01f, BaseEnemy.MovingOrder.moveType.Linear);

            yield return new WaitForSeconds(1.0f);
        }
    }

    private void StartMarble()
    {
        StartCoroutine("Marble");
    }
    
    private void StopMarble()
    {

        // This stop clears every enemy and bullet on the field, where the Stop methods MainThread
        // uses call AttackEndExec instead.
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Marble");
    }

    /// <summary>
    /// Waits 0.3 s, creates a VOID checker familiar holding this boss's GameObject and calls
    /// AllEmit on it once. It then yields every frame, so the coroutine stays alive until it is
    /// stopped by name.
    /// </summary>
    public IEnumerator Marble()
    {
        yield return new WaitForSeconds(0.3f);

        //MC_Checker
        Sakuya_MarbleU.MarbleChecker MC = new Sakuya_MarbleU.MarbleChecker(this.gameObject);
        FamiliarEnemy checker = PoolEnemyFactory.CreateFamiliarEnemy(Vector3.zero, PoolEnemyFactory.OEType.VOID);
        checker.SetUniqueAction(MC);
        checker.startEnemy();

        MC.AllEmit();

        while (true)
        {
            yield return null;
        }
    }
        
    private IEnumerator CheckTwinAlive()
    {
        yield return null;
    }

    /// <summary>
    /// Starts shawer and side together. Both loop until StopShawer clears the field and stops them.
    /// </summary>
    private void StartShawer()
    {
        StartCoroutine("shawer");
        StartCoroutine("side");        
    }

    private void StopShawer()
    {
        StopAllMove();

        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("shawer");
        StopCoroutine("side");
    }

    public IEnumerator shawer()
    {
        while (true)
        {
            // i takes only −1 and 1. Each 5 s round therefore fires four red knives at 225, 240,
            // 300 and 315 degrees (270 ± 45 and 270 ± 30), each with its own seed built from 90.
            for (int i = -1; i < 2; i += 2)
            {
                ShotA shot1 = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.RED);
                shot1.SetFirstShotData(1, 270 + (45 * i), 2, 0, 5, ShotA.SDType.ABSOLUTE, true, true, default);
                Sakuya_ShawerU.seed seed1 = new Sakuya_ShawerU.seed(90);
                shot1.SetUniqueAction(seed1);
                shot1.FireShot();
                ShotA shot2 = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.RED);
                shot2.SetFirstShotData(1, 270 + (30 * i), 2, 0, 5, ShotA.SDType.ABSOLUTE, true, true, default);
                Sakuya_ShawerU.seed seed2 = new Sakuya_ShawerU.seed(90);
                shot2.SetUniqueAction(seed2);
                shot2.FireShot();
            }
            yield return new WaitForSeconds(5);
        }
    }

    public IEnumerator subShot()
    {
        while (true)
        {
            // Fires a 3-way double-circle spread from the boss's position every 2.5 s.
            ShotA[] shot3 = BulletFactory.CreateNWay(BulletFactory.ShotAType.DOUBLE_CIRCLE, ShotAInfo.Color.RED, transform.position, 3, 1.5f, 5, 0, 0, 0);
            foreach (var sh in shot3) sh.FireShot();
            yield return new WaitForSeconds(2.5f);
        }
    }

    /// <summary>
    /// Every 1.5 s two magic-circle familiars appear at the boss. Their Enemy behaviours differ
    /// only in the second argument, 0 and 180.
    /// </summary>
    public IEnumerator side()
    {
        while (true)
        {
            Sakuya_ShawerU.Enemy side01 = new Sakuya_ShawerU.Enemy(3, 0, 0, 0, 3);
            FamiliarEnemy Side01 = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            Side01.SetUniqueAction(side01);
            Side01.startEnemy();

            Sakuya_ShawerU.Enemy side02 = new Sakuya_ShawerU.Enemy(3, 180, 0, 0, 3);
            FamiliarEnemy Side02 = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            Side02.SetUniqueAction(side02);
            Side02.startEnemy();

            yield return new WaitForSeconds(1.5f);
        }
    }

    private void StartSquare()
    {
        StartCoroutine("Square");        
    }

    private void StopSquare()
    {
        StopAllMove();

        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();

        StopCoroutine("Square");
    }

    /// <summary>
    /// Each loop runs two mirrored halves of 4.1 s. In each half the boss moves to a random point
    /// on one side, fires four kunai toward the opposite wall and four toward the top edge, pauses
    /// 0.5 s, releases 15 blue bullets and 20 spider familiars toward the player, then waits 2 s.
    /// </summary>
    public IEnumerator Square()
    {
        while (true)
        {
            Move(transform.position, new Vector2(Random.Range(1.5f, 2.5f), Random.Range(2f, 4.5f)), 1, BaseEnemy.MovingOrder.moveType.OutSine, true);

            for (int i = 0; i < 4; i++)
            {
                ShotA shotS = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED);
                // Targets use 2(i+1) − 5, giving −3, −1, 1 and 3 along the wall at x = −5. The
                // first value passed is the straight-line distance to the target, and the angle
                // comes from GetAngle, so each kunai heads for its own point.
                shotS.SetFirstShotData(Vector2.Distance(transform.position, new Vector2(-5, 2 * (i + 1) - 5)), GetAngle(transform.position, new Vector2(-5, 2 * (i + 1) - 5)), 2, 0, default, ShotA.SDType.ABSOLUTE);
                Sakuya_SquareU.Cross line = new Sakuya_SquareU.Cross("left");
                shotS.SetUniqueAction(line);
                shotS.FireShot();
                yield return new WaitForSeconds(0.2f);
            }

            EmitChargeEffect();

            for (int i = 0; i < 4; i++)
            {
                ShotA shotU = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED);
                // Same spacing along the top edge y = 5 at x = −3, −1, 1 and 3. The second half
                // walks these points in reverse order.
                shotU.SetFirstShotData(Vector2.Distance(transform.position, new Vector2(2 * (i + 1) - 5, 5)), GetAngle(transform.position, new Vector2(2 * (i + 1) - 5, 5)), 2, 0, default, ShotA.SDType.ABSOLUTE);
                Sakuya_SquareU.Cross line = new Sakuya_SquareU.Cross("up");
                shotU.SetUniqueAction(line);
                shotU.FireShot();
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < 15; i++)
            {
                ShotA shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.BLUE);
                // Speeds are random in 2..6 and angles in −30..30 under SDType.PLAYER. These draws
                // use UnityEngine.Random, not GameMaster.RandomRangef.
                shot.SetFirstShotData(Random.Range(2f, 6f), Random.Range(-30f, 30f), 0, 0, default, ShotA.SDType.PLAYER);
                shot.FireShot();
            }
            for (int i = 0; i < 20; i++)
            {
                FamiliarEnemy fami = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                Sakuya_SquareU.Spider spider = new Sakuya_SquareU.Spider(Random.Range(2f, 6f), fami.getAngleToPlayer() + Random.Range(-30f, 30f), 0, 0, 10);
                fami.SetUniqueAction(spider);
                fami.startEnemy();
            }
            yield return new WaitForSeconds(2);
            Move(transform.position, new Vector2(-Random.Range(1.5f, 2.5f), Random.Range(2f, 4.5f)), 1, BaseEnemy.MovingOrder.moveType.OutSine, true);

            for (int i = 0; i < 4; i++)
            {
                ShotA shotS = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED);
                shotS.SetFirstShotData(Vector2.Distance(transform.position, new Vector2(5, 2 * (i + 1) - 5)), GetAngle(transform.position, new Vector2(5, 2 * (i + 1) - 5)), 2, 0, default, ShotA.SDType.ABSOLUTE);
                Sakuya_SquareU.Cross line = new Sakuya_SquareU.Cross("right");
                shotS.SetUniqueAction(line);
                shotS.FireShot();
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 4; i++)
            {
                ShotA shotU = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED);
                shotU.SetFirstShotData(Vector2.Distance(transform.position, new Vector2(-(2 * (i + 1) - 5), 5)), GetAngle(transform.position, new Vector2(-(2 * (i + 1) - 5), 5)), 2, 0, default, ShotA.SDType.ABSOLUTE);
                Sakuya_SquareU.Cross line = new Sakuya_SquareU.Cross("up");
                shotU.SetUniqueAction(line);
                shotU.FireShot();
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < 15; i++)
            {
                ShotA shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.BLUE);
                shot.SetFirstShotData(Random.Range(2f, 6f), Random.Range(-30f, 30f), 0, 0, default, ShotA.SDType.PLAYER);
                shot.FireShot();
            }
            for (int i = 0; i < 20; i++)
            {
                FamiliarEnemy fami = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                Sakuya_SquareU.Spider spider = new Sakuya_SquareU.Spider(Random.Range(2f, 6f), fami.getAngleToPlayer() + Random.Range(-30f, 30f), 0, 0, 10);
                fami.SetUniqueAction(spider);
                fami.startEnemy();
            }
            yield return new WaitForSeconds(2);
        }
    }

    /// <summary>
    /// Returns the direction from v1 to v2 in degrees, with 0 along +x, increasing
    /// counter-clockwise, in −180..180. For v1 = (0, 0) and v2 = (−5, −3), Atan2(−3, −5) gives
    /// about −149.04.
    /// </summary>
    public float GetAngle(Vector2 v1, Vector2 v2)
    {
        float a = v2.x - v1.x;
        float b = v2.y - v1.y;
        float angle = (Mathf.Atan2(b, a) * 180) / Mathf.PI;

        return angle;
    }
    private void StartSudare()
    {
    }

    /// <summary>
    /// Stops the four Sudare coroutines by name. Unlike the other Stop methods in this group, it
    /// does not clear enemies or bullets.
    /// </summary>
    private void StopSudare()
    {
        StopAllMove();

        StopCoroutine("SudareThread");
        StopCoroutine("Sudare");
        StopCoroutine("SudareFamilia");
        StopCoroutine("SudareMove");
    }

    /// <summary>
    /// Each wait equals the move's 2.0 duration. The legs go to (3, 0), (0, 3) and (−3, 0), then
    /// two moves are issued in the same frame from the same start, 3 up and 3 right; the loop
    /// repeats every 8 s.
    /// </summary>
    private IEnumerator SudareMove()
    {
        while(true)
        {
            Move(transform.position, new Vector2(3f, 0), 2.0f, BaseEnemy.MovingOrder.moveType.InCubic, false);
            yield return new WaitForSeconds(2);
            Move(transform.position, new Vector2(0, 3f), 2.0f, BaseEnemy.MovingOrder.moveType.OutCubic, false);
            yield return new WaitForSeconds(2);
            Move(transform.position, new Vector2(-3f, 0), 2.0f, BaseEnemy.MovingOrder.moveType.InOutCubic);            
            yield return new WaitForSeconds(2);
            Move(transform.position, transform.position + new Vector3(0, 3), 2.0f, BaseEnemy.MovingOrder.moveType.InCubic, false);
            Move(transform.position, transform.position + new Vector3(3f, 0), 2.0f, BaseEnemy.MovingOrder.moveType.Linear, false);
            yield return new WaitForSeconds(2);
        }
    }
    /// <summary>
    /// Starts the familiar stream once, then launches SudareThread at 0, 3.375, 6.75 and 8.5625 s
    /// with alternating arguments. Those threads loop forever, so from 8.5625 s four emitters run
    /// at once; this coroutine itself ends at 11.9375 s.
    /// </summary>
    private IEnumerator Sudare()
    {
        StartCoroutine("SudareFamilia");
        StartCoroutine("SudareThread", true);
        yield return new WaitForSeconds(3.375f);
        StartCoroutine("SudareThread", false);
        yield return new WaitForSeconds(3.375f);
        StartCoroutine("SudareThread", true);
        yield return new WaitForSeconds(1.8125f);
        StartCoroutine("SudareThread", false);
        yield return new WaitForSeconds(3.375f);
    }

    private IEnumerator SudareFamilia()
    {
        while(true)
        {
            for (int i = 0; i < 15; i++)
            {
                float Span = 5.0f;
                // For i = 0..14 the angle is 270 + 5(i − 8), running from 230 to 300 degrees in 5°
                // steps. The fan reaches 40° on one side of 270 and 30° on the other, and each
                // familiar gets 3000 HP.
                Sakuya_Unique.UniqueFamilia UF = new Sakuya_Unique.UniqueFamilia(5, 270 + Span * (i - 8));
                FamiliarEnemy FE = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                FE.SetUniqueAction(UF);
                FE.setMaxHP(3000);
                FE.startEnemy();
            }

            // Besides the 15-familiar fan, each 1 s round adds one magic-circle familiar with a
            // random angle in 250..290.
            Sakuya_Unique.TestVoidFamilia TVF = new Sakuya_Unique.TestVoidFamilia(5, Random.Range(250.0f, 290.0f), 0, 0, 1.0f);
            FamiliarEnemy FE2 = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            FE2.SetUniqueAction(TVF);
            FE2.startEnemy();

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// With true, the angle starts at 200 and turns +8 per 0.3 s shot, using blue rice bullets, a
    /// red trail and a UniqueSudare built from −90 and RED. With false, it starts at 110 and turns
    /// −10 per shot, with the colours and sign swapped. Angle is never wrapped: 20 true-shots later
    /// it reads 360.
    /// </summary>
    public IEnumerator SudareThread(bool Spin)
    {
        float Angle;

        if (Spin)
        {
            Angle = 200;
        }
        else
        {
            Angle = 110;
        }
        while (true)
        {
            if (Spin)
            {
                ShotA Shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.BLUE);
                Shot.SetFirstShotData(6.0f, Angle, 0, 0, default, ShotA.SDType.ABSOLUTE, true);
                Angle += 8;
                Shot.SetUniqueAction(new Sakuya_Unique.UniqueSudare(-90, ShotAInfo.Color.RED));
                Shot.AddTrail(Color.red);
                Shot.FireShot();
            }
            else
            {
                ShotA Shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.RED);
                Shot.SetFirstShotData(6.0f, Angle, 0, 0, default, ShotA.SDType.ABSOLUTE, true);
                Angle -= 10;
                Shot.SetUniqueAction(new Sakuya_Unique.UniqueSudare(90, ShotAInfo.Color.BLUE));
                Shot.AddTrail(Color.blue);
                Shot.FireShot();
            }
            yield return new WaitForSeconds(0.3f);
        }
    }

    private void StartVolcarona()
    {
        StartCoroutine("Volcarona");
    }

    private void StopVolcarona()
    {
        StopAllMove();

        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();

        StopCoroutine("Volcarona");
    }

    /// <summary>
    /// Every 4 s a round fires six blue rice bullets under SDType.PLAYER at ±35, ±30 and ±25. All
    /// six VolcaronaFire behaviours share one new list, which VFGO receives 2 s later; building a
    /// fresh list each round keeps rounds from mixing.
    /// </summary>
    public IEnumerator Volcarona()
    {
        float Angle = 35;
        while (true)
        {
            List<Sakuya_VolcaronaU.VolcaronaFireChild> CList = new List<Sakuya_VolcaronaU.VolcaronaFireChild>();
            for (int i = 0; i < 3; i++)
            {
                ShotA Shot1 = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.BLUE);
                Shot1.SetFirstShotData(6.0f, Angle - (5 * i), 0, 0, default, ShotA.SDType.PLAYER, true);
                Sakuya_VolcaronaU.VolcaronaFire VF = new Sakuya_VolcaronaU.VolcaronaFire(CList);
                Shot1.SetUniqueAction(VF);
                Shot1.FireShot();
                ShotA Shot2 = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.BLUE);
                Shot2.SetFirstShotData(6.0f, -Angle + (5 * i), 0, 0, default, ShotA.SDType.PLAYER, true);
                VF = new Sakuya_VolcaronaU.VolcaronaFire(CList);
                Shot2.SetUniqueAction(VF);
                Shot2.FireShot();

            }

            StartCoroutine(VFGO(CList));
            yield return new WaitForSeconds(4);
        }
    }

    /// <summary>
    /// After 2 s, calls GO on each child in the list, skipping entries that are null or whose Shot
    /// is null. The list is read at that moment, so children added during the wait are included.
    /// </summary>
    public IEnumerator VFGO(List<Sakuya_VolcaronaU.VolcaronaFireChild> L)
    {
        yield return new WaitForSeconds(2);
        foreach(Sakuya_VolcaronaU.VolcaronaFireChild S in L)
        {
            if (S != null)
            {
                if (S.Shot != null)
                {
                    S.GO();
                }
            }
        }
    }
    
    private void StartZero()
    {
        StartCoroutine("zero");
        StartCoroutine("zx");
    }

    private void StopZero()
    {
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("zero");
        StopCoroutine("zx");
    }

    /// <summary>
    /// Fires one red double-circle at a random angle in 0..359 with 4 and −1.6, applying
    /// SetShotData(3.5, 0, 270, 3) before firing. WaitForSeconds resumes no sooner than the next
    /// frame, so the 0.016 s wait gives at most one shot per frame.
    /// </summary>
    public IEnumerator zero()
    {
        while (true)
        {
            ShotA shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.DOUBLE_CIRCLE, ShotAInfo.Color.RED);
            shot.SetFirstShotData(4 ,Random.Range(0f,359f), -1.6f, 0, 0, ShotA.SDType.ABSOLUTE, false, false);
            shot.SetShotData(3.5f, 0, 270, 3);
                shot.FireShot();            
            yield return new WaitForSeconds(0.016f);
        }
    }
    /// <summary>
    /// Once a second, a circle familiar at the boss gets a zxa behaviour with a random angle in
    /// 225..315.
    /// </summary>
    public IEnumerator zx()
    {
        while (true)
        {
            Sakuya_ZeroU.zxa zx = new Sakuya_ZeroU.zxa(5, Random.Range(225.0f, 315.0f), -5, 0, 15);
            FamiliarEnemy fami1 = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            fami1.SetUniqueAction(zx);
            fami1.startEnemy();

            yield return new WaitForSeconds(1f);
        }
    }
    
    #endregion
}
