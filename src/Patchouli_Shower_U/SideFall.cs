/*
 * Rains blue fire shots straight along 270 degrees from the enemy's position, each with a random
 * acceleration. After each shot it checks the enemy's living time against DelTime and deletes the
 * enemy once that threshold is reached. The BD flag delays the first shot by half a span, putting
 * this emitter's rhythm half a beat off from one built with false.
 */
using System.Collections.Generic;
using UnityEngine;

using Mad2D;

namespace Patchouli_Shower_U{
    public class SideFall : FamiliarEnemy.CLikeShotUniqueAct{
        float DelTime;
        bool BD;

        public SideFall(float Speed, float Angle, float Accel, float AngularVel, float DelTime, bool bD){
            this.Angle = Angle; this.Speed = Speed; this.Aceleration = Accel; this.AngularVelocity = AngularVel;
            this.DelTime = DelTime;
            this.BD = bD;
        }

        public override void Start(){
            base.Start();
            StartMicroThread(Shoot());

            return;
        }

        System.Collections.IEnumerator Shoot(){
            float Dif_MinAccel;
            float Dif_MaxAccel;
            float Dif_Span;
            // Minimum acceleration is 1.0 on every difficulty; only the maximum and the span
            // change. On Normal, for example, each shot draws an acceleration between 1.0 and 2.5,
            // with a 0.35 span between shots.
            switch(GameMaster.GameDifficulty){
                case GameMaster.eDifficulty.Easy:
                    Dif_MinAccel = 1.0f; Dif_MaxAccel = 2.0f; Dif_Span = 0.5f;
                    break;

                case GameMaster.eDifficulty.Normal:
                    Dif_MinAccel = 1.0f; Dif_MaxAccel = 2.5f; Dif_Span = 0.35f;
                    break;

                default:
                    Dif_MinAccel = 1.0f; Dif_MaxAccel = 3.0f; Dif_Span = 0.2f;
                    break;
            }

            if(BD){
                yield return(Dif_Span * 0.5f);
            }
            while(true){
                BulletFactory.CreateShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, Enemy.getPosition(), 0f, 270f, GameMaster.RandomRangef(Dif_MinAccel, Dif_MaxAccel), 0.0f, 10f);
                yield return Dif_Span;

                // The check comes after the shot and the yield, so at least one shot is fired even
                // when DelTime is zero.
                if(DelTime <= Enemy.getLivingTime()){
                    Enemy.Delete();
                }
            }
        }
    }
}
