/*
 * Familiar behaviors for the reverse spell. Rev moves on its given heading and drops a pair of
 * fire bullets every 0.3 for as long as it runs. Bomber travels until its living time reaches a
 * trigger time, then fires a series of blue fire rings and deletes itself. Both set their
 * inherited motion values in the constructor, before the familiar is started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace Patchouli_Reverse_U
{
    public class Rev : FamiliarEnemy.CLikeShotUniqueAct
    {
        public Rev(float Speed, float Angle, float Accel, float AngVel)
        {
            this.Speed = Speed;
            this.Angle = Angle;
            this.Aceleration = Accel;
            this.AngularVelocity = AngVel;
        }
        
        public override void Start()
        {
            base.Start();
            // base.Start runs first, so the inherited setup completes before the dropping thread
            // begins.
            StartMicroThread(put());
        }

        IEnumerator put()
        {
            while (true)
            {
                // Two fire bullets 17 degrees apart around the familiar's Angle, passed as
                // SDType.ABSOLUTE.
                BulletFactory.CreateNWay01
				(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED,Enemy.getPosition(),
                 2, 17f, 0f, Angle, 1f, 0f, null,  ShotA.SDType.ABSOLUTE, true, false, null, null,false);
                yield return 0.3f;
            }
        }
    }
    public class Bomber : FamiliarEnemy.CLikeShotUniqueAct
    {
        private float time;
        private bool Rotflag;
        
        /// <summary>
        /// Guards MainLoop so the burst is started only once.
        /// </summary>
        private bool threadFlag = true;

        public Bomber(float Speed, float Angle, float Accel, float MinSpeed, float deadtime, bool rflag)
        {
            this.Angle = Angle;
            this.Speed = Speed;
            this.Aceleration = Accel;
            this.MinSpeed = MinSpeed;
            time = deadtime;
            Rotflag = rflag;
        }

        public override void Initialize()
        {
            // Max HP is 2500 here, lower than the 3000 of the Meirin_Bomber_U version.
            Enemy.setMaxHP(2500);
        }

        public override void MainLoop()
        {
            if (threadFlag && (Enemy.getLivingTime()>= time))
            {
                StartMicroThread(Shoot());
                threadFlag = false;
            }
        }
        public IEnumerator Shoot()
        {
            #region DIFC
            int Dif_SeriesNum;      //撃つ数
            float Dif_MaxSpeed;      //最大速度
            int Dif_WayNum;         //撃つ数
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_SeriesNum = 2;
                    Dif_MaxSpeed = 2f;
                    Dif_WayNum = 2;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_SeriesNum = 4;
                    Dif_MaxSpeed = 3f;
                    Dif_WayNum = 5;
                    break;
                case GameMaster.eDifficulty.Hard:
                case GameMaster.eDifficulty.Lunatic:
                default :
                    Dif_SeriesNum = 6;
                    Dif_MaxSpeed = 6f;
                    Dif_WayNum = 8;
                    break;
            }
            #endregion
            float angle = GameMaster.RandomRangef(0, 360);
            
            // All Dif_SeriesNum rings share one random base angle. For example, Normal fires 4
            // rings of 5 fire bullets spaced 72 degrees apart.
            for (int i = 0; i < Dif_SeriesNum; i++)
            {
                ShotA[] ShAry = BulletFactory.CreateNWay(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE,
                    Enemy.getPosition(), Dif_WayNum, 360f / Dif_WayNum, 0.5f,
                    angle, 4f, 0f, Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true, 0.4f, Rotflag);

                // Indexes up to Dif_WayNum, so it relies on CreateNWay returning at least that
                // many shots.
                for (int j = 0; j < Dif_WayNum; j++) ShAry[j].FireShot(true);

                yield return 1.0f / 30;
            }
            // Deleted after the last ring of the series.
            Enemy.Delete();
        }
    }
}
