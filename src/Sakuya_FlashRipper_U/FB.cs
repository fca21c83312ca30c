/*
 * A short-lived familiar with 2000 HP. After 0.8f it fires three parallel-shot bursts 120° apart,
 * two red and one blue, and turns the pattern 40° with each volley. Start runs the firing loop and
 * count side by side, and count deletes the enemy 3f after Start.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_FlashRipper_U
{
    public class FB : FamiliarEnemy.CLikeShotUniqueAct
    {
        public FB()
        {
        }

        public override void Initialize()
        {
            Enemy.setMaxHP(2000);
        }

        public override void Start()
        {
            base.Start();
            StartMicroThread(Shoot());
            StartMicroThread(count());
        }

        private IEnumerator Shoot()
        {
            float Dif_Span;
            float Dif_Speed;
            int Dif_ParaNum;

            // Any difficulty not listed takes the fastest, densest values.
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Span = 0.7f;
                    Dif_Speed = 2.8f;
                    Dif_ParaNum = 3;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Span = 0.5f;
                    Dif_Speed = 3.6f;
                    Dif_ParaNum = 4;
                    break;
                default:
                    Dif_Span = 0.3f;
                    Dif_Speed = 4.5f;
                    Dif_ParaNum = 6;
                    break;
            }

            yield return 0.8f;
            // The random starting angle means separate FB familiars begin their spirals at
            // different orientations.
            float angle = GameMaster.RandomRangef(0f, 360f);
            while (true)
            {
                for (int i = 0; i < 3; i++)
                {
                    BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED, Enemy.getPosition(), Dif_ParaNum, 0.2f,
                                                       Dif_Speed, angle);
                    BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED, Enemy.getPosition(), Dif_ParaNum, 0.2f,
                                                       Dif_Speed, angle + 120);
                    BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, Enemy.getPosition(), Dif_ParaNum, 0.2f,
                                                       Dif_Speed, angle + 240);
                }
                // Because count deletes the enemy 3f after Start, there are about 5 volleys on
                // Normal (0.8, 1.3, ... 2.8) and 8 on Hard. Three 40° steps equal one 120° arm
                // spacing, so after three volleys each arm sits where the next arm started.
                angle += 40;
                yield return Dif_Span;
            }
        }

        private IEnumerator count()
        {
            yield return 3f;
            Enemy.Delete();
        }
    }
}
