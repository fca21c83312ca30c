using UnityEngine;
using System.Collections;

namespace Aya_ShooterShoot_U
{
    /// <summary>
    /// Enemy that fires one fast parent shot away from the player, which after 0.7 seconds
    /// becomes a ring of slower edge bullets.
    /// </summary>
    public class Shooter : FamiliarEnemy.CLikeShotUniqueAct
    {
        public Shooter( float Speed, float Angle, float Accel, float AngularVel )
        {
            this.Angle		= Angle;
            this.Speed		= Speed;
            Aceleration		= Accel;
            AngularVelocity	= AngularVel;
        }

        public override void Initialize()
        {
            Enemy.setMaxHP( 2500 );

            StartMicroThread( Shoot() );
        }

        public IEnumerator Shoot()
        {
            float Dif_Speed		= 0f;
            int Dif_WayNum		= 0;

            switch( GameMaster.GameDifficulty )
            {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed		= 2.0f;
                Dif_WayNum		= 3;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed		= 3.0f;
                Dif_WayNum		= 9;
                break;
            case GameMaster.eDifficulty.Hard:
            case GameMaster.eDifficulty.Lunatic:
            default:
                Dif_Speed		= 4.0f;
                Dif_WayNum		= 11;
                break;
            }

            // On Easy, half of these enemies never fire: after the opening wait the coroutine
            // idles forever instead of ending.
            yield return 1.2f;

            if( GameMaster.GameDifficulty == GameMaster.eDifficulty.Easy &&
                GameMaster.RandomRangef( 0f, 1f ) < 0.5f )
            {
                while( true )
                {
                    yield return null;
                }
            }

            // 後続弾作成
            ShotA[] WayAry = BulletFactory.CreateNWay( BulletFactory.ShotAType.EDGE,
                                                ShotAInfo.Color.YELLOW,
                                                Vector2.zero,
                                                Dif_WayNum, 360f / Dif_WayNum,
                                                Dif_Speed,
                                                GameMaster.RandomRangef( -7f, 7f ),
                                                0f,
                                                0f, null, ShotA.SDType.PLAYER);

            // 親弾作成
            ShotA Pa = BulletFactory.CreateShotA( Enemy.getPosition(), BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.YELLOW );
            // The angle runs from the player through the enemy and is clamped to 20..160 degrees,
            // so the parent shot flies up and away from the player; a zero or negative angle snaps
            // to the end on the enemy's own side.
            float ca = Tools.GetAngle( STGManager.PlayerPosition, Enemy.getPosition() );//ca = current angle
            if( ca <= 0 )
            {
                if( Enemy.getPosition().x < STGManager.PlayerPosition.x )
                {
                    ca = 160f;
                }
                else
                {
                    ca = 20f;
                }
            }
            else if( ca < 20f )
            {
                ca = 20f;
            }
            else if( ca > 160f )
            {
                ca = 160f;
            }
            // Each ring bullet is attached to the parent at 0.7 seconds and the parent is killed
            // at the same moment, so the ring appears exactly where the parent disappears. With
            // Normal, 9 ways gives a 40 degree spacing (360 / 9).
            Pa.SetFirstShotData(8.0f, ca, 0f, 0f, null, ShotA.SDType.ABSOLUTE, true);
            foreach (ShotA Pw in WayAry) Pa.AddShot(0.7f, Pw);
            Pa.SetKillTime(0.7f);
            Pa.FireShot();

            // This wait is the last step, so nothing runs after it and the enemy fires only once.
            yield return 0.6f;
        }
    }
}
