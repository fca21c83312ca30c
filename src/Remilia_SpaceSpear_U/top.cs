/*
 * Attached to a moving shot, this keeps shedding blue bullets sideways from the shot's path and,
 * shortly after start, drops two familiars that later burst into red rings. put places each batch
 * at points spread along the distance the shot covers in one interval, adds random sideways
 * jitter, and alternates bullet direction between the two perpendiculars through the num counter.
 * famiput creates the two AfterFE familiars 0.1f apart at the shot's position. Each familiar waits
 * its given time, fires one full ring and then deletes itself.
 */
using UnityEngine;
using System.Collections;

namespace Remilia_SpaceSpear_U
{
    /// <summary>
    /// Topクラス
    /// </summary>
    public class top: ShotA.CUniqueAction
    {
        /// <summary>
        /// Counts every bullet that put has spawned; its parity picks the side the next bullet
        /// leaves toward.
        /// </summary>
        private int num;

        public top()
        {

        }

        //初期化のタイミングで呼ばれる
        public override void Initialize()
        {
            StartMicroThread(put());
            StartMicroThread(famiput());

        }
        /// <summary>
        /// 常に弾を吐き続ける
        /// </summary>
        IEnumerator put()
        {
            int Dif_Num;
            float Dif_MaxSpeed;
            float Dif_Accel;
            float Dif_Span;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Num = 1;
                    Dif_MaxSpeed = 3;
                    Dif_Accel = 2;
                    Dif_Span = 1f / 12;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Num = 2;
                    Dif_MaxSpeed = 3.5f;
                    Dif_Accel = 2.5f;
                    Dif_Span = 1f / 12;
                    break;
                default:
                    Dif_Num = 2;
                    Dif_MaxSpeed = 4;
                    Dif_Accel = 3f;
                    Dif_Span = 0.05f;
                    break;
            }
            // Heading and its perpendicular are taken once, so later turns of the shot do not
            // change bullet offsets or directions.
            var unitVec = Tools.GetUnitVector(Shot.Angle);
            var SideVec = Tools.GetUnitVector(Shot.Angle+90);

            while (true)
            {
                for(int i = 0;i<Dif_Num;i++)
                {
                    // Spreads a batch along the stretch the shot travels in one Dif_Span; with
                    // Dif_Num 2, Speed 6 and a span of 1/12, the two bullets sit 0 and 0.25 ahead,
                    // each jittered by up to 1 to either side.
                    var rpos = Shot.getPosition() + unitVec * ((float)i/Dif_Num)*Shot.Speed * Dif_Span + SideVec*GameMaster.RandomRangef(-1,1); 
                    var ShA = BulletFactory.CreateShotA(rpos, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE);
                    float angle;
                    // With Dif_Num 2, each batch sends one bullet to each side; on Easy, with one
                    // bullet per batch, the side switches every interval.
                    if (num % 2 == 0)
                    {
                        angle = Shot.Angle + 90;
                    }
                    else
                    {
                        angle = Shot.Angle - 90;
                    }
                    // Each bullet gets zero in the first slot, followed by Dif_Accel and
                    // Dif_MaxSpeed.
                    ShA.SetFirstShotData(0, angle, Dif_Accel, 0, Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true, null);
                    ShA.FireShot(false);
                    num++;
                }
                yield return Dif_Span;
            }
        }



        /// <summary>
        /// 2撃してくない敵を後ろにばら撒く
        /// </summary>
        IEnumerator famiput()
        {
            // A 0.5f wait comes before the two familiars drop, with 0.1f between them.
            yield return 0.5f;

            for(int i = 0;i<2;i++)
            {
                FamiliarEnemy fe = PoolEnemyFactory.CreateFamiliarEnemy(Shot.getPosition(), PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                AfterFE AFE = new AfterFE(2.8f);
                fe.SetUniqueAction(AFE);
                fe.startEnemy();
                yield return 0.1f;
            }
        }
    }


    /// <summary>
    /// 後でばら撒かれる敵が持つ動作
    /// </summary>
    public class AfterFE : FamiliarEnemy.CLikeShotUniqueAct
    {
        /// <summary>
        /// Delay before the ring burst, set by the creator (2.8f from famiput).
        /// </summary>
        private float time;

        public AfterFE(float time)
        {
            this.time = time;
        }

        //開始時に呼ばれる
        public override void Start()
        {
            base.Start();

            StartMicroThread(check());
        }

        private IEnumerator check()
        { 
            float Dif_Speed;
            int Dif_WayNum;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Speed = 2.5f;
                    Dif_WayNum = 15;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Speed = 2.8f;
                    Dif_WayNum = 22;
                    break;
                default:
                    Dif_Speed = 3f;
                    Dif_WayNum = 28;
                    break;
            }
            yield return time;
            // Fires a full ring spaced 360f / Dif_WayNum apart, 24 degrees for Easy's 15 ways,
            // rotated by the inherited Angle.
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED, Enemy.getPosition(), Dif_WayNum, 360f / Dif_WayNum, Dif_Speed, Angle, 0, 0, null, ShotA.SDType.ABSOLUTE, true, true, null, null, false);

            // The familiar removes itself right after its single burst.
            this.Enemy.Delete();
        }

    }
}
