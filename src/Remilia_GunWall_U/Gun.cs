/*
 * Attached to a shot, this waits until the shot has crossed a fixed x position and then bursts a
 * large wall of bullets at the target point given at construction. The sign of the target's x,
 * stored once in LeftSide, decides which line counts as crossed. The burst lays down five red
 * rings, each with its own random rotation, and five blue N-way fans that share one random angle.
 * Counts, speeds and accelerations all depend on difficulty.
 */
using UnityEngine;
using System.Collections;

namespace Remilia_GunWall_U
{
    /// <summary>
    /// 銃
    /// </summary>
    public class Gun : ShotA.CUniqueAction
    {

        /// <summary>
        /// Point where the burst is spawned, which is not the shot's own position.
        /// </summary>
        private Vector2 targetPosition;

        /// <summary>
        /// Decides which x threshold Check waits for.
        /// </summary>
        private bool LeftSide;

        /// <summary>
        /// ターゲットの位置をもとに弾を作成(x&lt;0  ->画面外左から撃つ)
        /// </summary>
        public Gun(Vector2 Target)
        {
            this.targetPosition = Target;

            // A target x of exactly 0 counts as the right side.
            if (Target.x < 0) { LeftSide = true; }
            else { LeftSide = false; }
        }

        /// <summary>
        /// 初期化部
        /// </summary>
        public override void Initialize()
        {
            StartMicroThread( Check());
        }


        /// <summary>
        /// 弾の位置を監視
        /// </summary>
        private IEnumerator Check()
        {
            // Checks the shot's x on every step; Wallbomb runs only after this loop breaks, so a
            // shot that never passes its line never bursts.
            while (true)
            {
                //左側から撃つ
                if (LeftSide)
                {
                    //弾が一定位置を過ぎたら
                    if (Shot.getPosition().x < -5) { break; }
                }
                //右側から撃つ
                else
                {
                    //弾が一定位置を過ぎたら
                    if (Shot.getPosition().x > 5) { break; }
                }


                yield return null;
            }

            Wallbomb();
        }

        /// <summary>
        /// wall3
        /// </summary>
        private void Wallbomb()
        {
            int num, BlueWayNum;//弾数
            float accel, BlueSpeed;//加速度

            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    accel = 2;
                    BlueSpeed = 2.4f;
                    num = 2;
                    BlueWayNum = 2;
                    break;
                case GameMaster.eDifficulty.Normal:
                    accel = 2.25f;
                    BlueSpeed = 3.2f;
                    num = 4;
                    BlueWayNum = 3;
                    break;
                default:
                    accel = 2.5f;
                    BlueSpeed = 4;
                    num = 10;
                    BlueWayNum = 5;
                    break;
            }
            float Angle = 0;
            for (int i = 0; i < 5; i++)
            {
                // Each of the five rings gets its own random rotation, and spacing is 360f / num:
                // 90 degrees on Normal and 36 degrees on Hard. The last argument grows by 0.1f per
                // ring (0 to 0.4).
                Angle = GameMaster.RandomRangef(0, 360);

                //弾の作成
                ShotA[] Shots = BulletFactory.CreateNWay(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED, targetPosition, num, 360f / num, 15, Angle, -40, 0, accel, ShotA.SDType.ABSOLUTE, true, false, 0.1f * i);

                foreach (var item in Shots)
                {
                    item.FireShot(false);//弾を発射
                }
            }
            // One random angle between -80 and 80 is shared by all five blue fans.
            Angle = GameMaster.RandomRangef(-80, 80);
            for (int i = 0; i < 5; i++)
            {


                // Blue fans use SDType.PLAYER where the red rings use ABSOLUTE, have fan spacing
                // 180f / BlueWayNum (60 degrees for Normal's 3 ways), and step their last timing
                // argument by 0.066666f.
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, targetPosition, BlueWayNum, 180f / BlueWayNum, 15, Angle, -40, 0, BlueSpeed, ShotA.SDType.PLAYER, true, false, 0.066666f * i, null, true);
            }
        }
    }
}
