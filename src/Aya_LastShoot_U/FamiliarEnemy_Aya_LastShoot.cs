/*
 * Supplies the familiar and bullet behaviours for the boss's final spell. LastF gives a familiar
 * 1800 HP and has it fire one ring aimed near the player, and every shot of that ring gets a Last
 * behaviour that later mirrors its heading about the ring's aim angle. Thrust watches its shot's
 * height and, on first reaching the threshold, releases a burst of large shots there and deletes
 * the carrier.
 */
using UnityEngine;
using System.Collections;

namespace Aya_LastShoot_U{
    public class LastF : FamiliarEnemy.CLikeShotUniqueAct
    {
        ShotAInfo.Color col;
        public LastF(float Speed, float Angle, float Accel, float time, ShotAInfo.Color c) {
            this.Angle = Angle;
            this.Speed = Speed;
            Aceleration = Accel;
            col = c;
        }

        public override void Initialize()
        {
            Enemy.setMaxHP(1800);
            StartMicroThread(Shoot());
        }

        public IEnumerator Shoot()
        {
            float Dif_Speed;
            int Dif_Num;
            float Dif_Accel;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Speed = 2;
                    Dif_Num = 4;
                    Dif_Accel = 0.6f;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Speed = 2.5f;
                    Dif_Num = 5;
                    Dif_Accel = 1.0f;
                    break;
                default:
                    Dif_Speed = 3;
                    Dif_Num = 10;
                    Dif_Accel = 1.6f;
                    break;
            }
            // The aim is read after the 0.6f yield, so it uses the player's position at firing
            // time, plus a random error between -10 and 10.
            yield return 0.6f;
            LastShootFunc1(Dif_Speed, Enemy.getAngleToPlayer() + GameMaster.RandomRangef(-10, 10), Dif_Accel, Dif_Num, col);
        }

        void LastShootFunc1(float speed,float angle,float Accel,int wayNum,ShotAInfo.Color col)
        {
            // wayNum shots spaced 360 / wayNum apart start at angle, and each gets a Last
            // behaviour keyed to that same angle.
            ShotA[] s = BulletFactory.CreateNWay(BulletFactory.ShotAType.EDGE, col, Enemy.getPosition(), wayNum, 360f / wayNum, speed, angle, Accel, 0, null, ShotA.SDType.ABSOLUTE, true, false, null);
            foreach(ShotA S in s)
            {
                S.SetUniqueAction(new Last(0.2f, angle));
                S.FireShot();
            }
        }
    }

    public class Last : ShotA.CUniqueAction
    {
        float time;
        float baseAngle;

        public Last(float time,float baseAngle)
        {
            this.time = time;
            this.baseAngle = baseAngle;
        }

        public override void Initialize()
        {
            StartMicroThread(curve());
        }

        IEnumerator curve()
        {
            yield return time;
            // Reflects the heading about baseAngle, new = 2 × baseAngle − old: with baseAngle 90,
            // a shot at 130 turns to 50 and one at 90 keeps its heading. The ring's directions
            // stay the same set, but the shots on either side swap.
            Shot.Angle +=  (baseAngle-Shot.Angle)*2;
        }
    }

    public class Thrust : ShotA.CUniqueAction
    {
        float y;
        ShotAInfo.Color col;
        bool flag=true;
        public Thrust(float Y)
        {
            y = Y;
        }

        public override void Initialize()
        {
            
        }

        public override void MainLoop()
        {
            // flag lets the burst start only once, on the first frame the shot is at or above y.
            if (Shot.getPosition().y >= y && flag)
            {
                flag = false;
                StartMicroThread(SR());
            }
        }

        IEnumerator SR()
        {
            int Dif_Num = 16;
            float Dif_Speed;
            float Dif_MaxSpeed;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Speed = 1f;
                    Dif_Num = 3;
                    Dif_MaxSpeed = 4.5f;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Speed = 1f;
                    Dif_Num = 5;
                    Dif_MaxSpeed = 8f;
                    break;
                default:
                    Dif_Speed = 1f;
                    Dif_Num = 7;
                    Dif_MaxSpeed = 14;
                    break;
            }
            // Dif_Num large shots at the carrier's position, alternating RED and ORANGE, with
            // speed 1, a per-difficulty maximum speed (4.5, 8, 14) and a last argument of 0.1 × i.
            for (int i = 0; i < Dif_Num; i++)
            {
                if (i % 2 == 0) col = ShotAInfo.Color.RED;
                else col = ShotAInfo.Color.ORANGE;
                ShotA C = BulletFactory.CreateShotA(Shot.getPosition(), BulletFactory.ShotAType.NORMAL_L, col);
                C.SetFirstShotData(Dif_Speed, 0, 14, 0, Dif_MaxSpeed, ShotA.SDType.PLAYER, true, true, 0.1f * i);
                C.FireShot();
            }
            yield return null;
            Shot.Delete(false);
        }
    }
}
