/*
 * Drives a shot that fires red volleys while steering toward the player. The constructor copies
 * its movement values into inherited fields. Start then launches two micro-threads: put fires
 * volleys along the current Angle, and curve turns that Angle toward the player. Angle is the only
 * state the two threads share, so each volley follows the latest turn.
 */
using System.Collections.Generic;
using UnityEngine;

using Mad2D;

namespace Patchouli_Shower_U{
    public class Homing : FamiliarEnemy.CLikeShotUniqueAct{
        /// <summary>
        /// Turn rate, multiplied by GameMaster.dt and added to or subtracted from Angle on each
        /// curve step.
        /// </summary>
        float homing;

        public Homing(float Speed, float Angle, float Accel, float AngVel, float MaxSpeed, float homing){
            this.homing = homing;
            this.Speed = Speed; this.Angle = Angle; this.Aceleration = Accel;
            this.AngularVelocity = AngVel; this.MaxSpeed = MaxSpeed;
        }

        public override void Start(){
            base.Start();
            StartMicroThread(curve());
            StartMicroThread(put());
            
            return;
        }

        System.Collections.IEnumerator put(){
            float Dif_Accel;
            float Dif_Span;
            int Dif_WayNum;

            // Any difficulty other than Easy or Normal falls through to the hardest values.
            switch(GameMaster.GameDifficulty){
                case GameMaster.eDifficulty.Easy:
                    Dif_Accel = 1f;
                    Dif_Span = 0.7f;
                    Dif_WayNum = 1;
                    break;

                case GameMaster.eDifficulty.Normal:
                    Dif_Accel = 1.5f;
                    Dif_Span = 0.5f;
                    Dif_WayNum = 2;
                    break;

                default:
                    Dif_Accel = 2f;
                    Dif_Span = 0.3f;
                    Dif_WayNum = 3;
                    break;
            }

            while(true){
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED, Enemy.getPosition(), Dif_WayNum, 10, 0, Angle, Dif_Accel, 0.0f);

                // Harder difficulties yield a smaller span between volleys.
                yield return Dif_Span;
            }
        }

        System.Collections.IEnumerator curve(){
            // No steering happens during this first yield.
            yield return 1f;
            while(true){

                // C# % keeps the sign, so an Angle of -30 gives -30, which becomes 330 here.
                float tmpAngle = Angle % 360;
                if(tmpAngle < 0f){
                    tmpAngle += 360f;
                }

                // The heading relative to the player is wrapped into range. With the shot at 330
                // and the player at 350, the difference is -20, which wraps to 340. That is at
                // least 180, so Angle increases toward 350.
                float angle = tmpAngle - Enemy.getAngleToPlayer();
                if(angle < 0f){ angle += 360f; }
                if(angle > 360f){ angle -= 360f; }

                

                // Steering happens only while living time is strictly between 1 and 5; outside
                // that window the heading stays fixed.
                if(Enemy.getLivingTime() > 1f && Enemy.getLivingTime() < 5f){
                    if(angle < 180f){
                        Angle -= homing * GameMaster.dt;
                    } else{
                        Angle += homing * GameMaster.dt;
                    }
                }
                
                yield return null;
            }
        }
    }
}
