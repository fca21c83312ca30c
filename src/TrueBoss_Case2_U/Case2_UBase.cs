/*
 * Two familiar-enemy actions that first glide their enemy from its position to a target over 2
 * with an in-out sine move. Case2FireWorker fires only after StartUnderShoot is called, then sends
 * a fixed number of rotating fire volleys. Case2Upper starts an endless downward fire stream at
 * Start. Its Shoot method fires a parallel spread and also recolours that stream.
 */
using System.Collections;
using UnityEngine;
namespace TrueBoss_Case2_U
{
    public class Case2FireWorker : FamiliarEnemy.CLikeShotUniqueAct
    {
        private ShotAInfo.Color col ;
        private Vector2 TPs;
        public Case2FireWorker(Vector2 TargetPosition)
        {
            TPs = TargetPosition;
        }

        public override void Start()
        {
            base.Start();
            Enemy.Move(Enemy.getPosition(), TPs, 2f, BaseEnemy.MovingOrder.moveType.InOutSine);
        }

        public void StartUnderShoot(float Speed, int WaysNum, float Span, float time,ShotAInfo.Color c)
        {
            // The colour lives in a field that UnderShoot reads on every volley. A second call
            // therefore also recolours volleys still running from an earlier call.
            col = c;
            StartMicroThread(UnderShoot(Speed, WaysNum, Span, time));
        }

        private IEnumerator UnderShoot(float Speed, int WaysNum, float Span, float time)
        {

            float angle = 0f;
            // The volley count is time/Span truncated; for example, time 3 and Span 0.4 give 7
            // volleys.
            for (int i = 0; i < (int)(time/Span); ++i)
            {
                for (int j = 0; j < WaysNum; ++j)
                {
                    BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE,
                                               col,
                                               Enemy.getPosition(),
                                               3,
                                               3f,
                                               Speed,
                                               angle + (360f / WaysNum) * j,
                                               0f,
                                               0f,
                                               null, global::ShotA.SDType.ABSOLUTE, false, false, 0.1f, true);
                }
                // Each volley rotates by 30% of the gap between ways. With 6 ways the gap is 60°
                // and each step is 18°.
                angle += (360f / WaysNum) * 0.3f;
                yield return Span;
            }
        }
    }


    public class Case2Upper : FamiliarEnemy.CLikeShotUniqueAct
    {
        private Vector2 TPs;
        /// <summary>
        /// Read fresh on each UnderShoot volley, so a Shoot call recolours the stream from the next
        /// volley on.
        /// </summary>
        private ShotAInfo.Color USc = ShotAInfo.Color.BLUE;
        public Case2Upper(Vector2 TargetPosition)
        {
            TPs = TargetPosition;
        }

        public override void Start()
        {
            base.Start();
            Enemy.Move(Enemy.getPosition(), TPs , 2f, BaseEnemy.MovingOrder.moveType.InOutSine);
            StartMicroThread(UnderShoot());
        }

        public void Shoot(int ParaNum,float Speed,bool LR = false)
        {
            ShotAInfo.Color Sco = ShotAInfo.Color.RED;
            if (LR)
            {
                Sco = ShotAInfo.Color.AQUA;
                USc = ShotAInfo.Color.BLUE;
            }
            else
            {
                Sco = ShotAInfo.Color.RED;
                USc = ShotAInfo.Color.RED;
            }
            // The delay grows with ParaNum; for example, 6 parallel shots give about 0.2.
            BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.DOUBLE_CIRCLE,
                Sco,
                Enemy.getPosition(),
                ParaNum,
                0.25f,Speed, 90f,0f,0f,null,global::ShotA.SDType.ABSOLUTE,true,false,0.033333f*ParaNum,LR);
        }

        private IEnumerator UnderShoot()
        {
            yield return 1.6f;
            float time = 0f;
            while (true)
            {
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, USc, 
                                           Enemy.getPosition(),2,180f,8f,270f,0f,0f,null,global::ShotA.SDType.ABSOLUTE,false,false);
                // Each 0.15 step advances time by 0.15, so the centre of the three-way sweeps
                // 30·sin(time) around 270. One full sweep takes 2π/0.15 ≈ 42 volleys, about 6.3.
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, USc,
                                           Enemy.getPosition(), 3, 60f, 8f, 270f + 30f * Mathf.Sin(time), 0f, 0f, null, global::ShotA.SDType.ABSOLUTE, false, false);
                time += 0.15f;
                yield return 0.15f;
            }
        }
    }
}
