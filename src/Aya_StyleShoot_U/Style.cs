/*
 * Enemy action that waits 0.6 seconds, then fires one fast parent shot with kill time 0.5 seconds,
 * carrying a chain of rice bullets that the parent releases after 0.5 seconds. Difficulty sets the
 * child count and top speed: Easy 1 at 1.8, Normal 2 at 3.3, and Hard, Lunatic or any other value
 * 5 at 5.8.
 */
using UnityEngine;
using System.Collections;

namespace Aya_StyleShoot_U
{
    public class Style : FamiliarEnemy.CLikeShotUniqueAct
    {
        public Style( float Speed, float Angle, float Accel, float MinSpeed )
        {
            this.Angle		= Angle;
            this.Speed		= Speed;
            Aceleration		= Accel;
            this.MinSpeed	= MinSpeed;
        }

        public override void Initialize()
        {
            Enemy.setMaxHP( 2500 );

            StartMicroThread( Shoot() );
        }

        public IEnumerator Shoot()
        {
            float Dif_Speed		= 0;
            int Dif_Num			= 0;

            switch( GameMaster.GameDifficulty )
            {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed		= 1.8f;
                Dif_Num			= 1;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed		= 3.3f;
                Dif_Num			= 2;
                break;
            case GameMaster.eDifficulty.Hard:
            case GameMaster.eDifficulty.Lunatic:
            default:
                Dif_Speed		= 5.8f;
                Dif_Num			= 5;
                break;
            }

            yield return 0.6f;

            // On Easy, half the time the coroutine idles forever and this enemy fires nothing.
            if( GameMaster.GameDifficulty == GameMaster.eDifficulty.Easy &&
                GameMaster.RandomRangef( 0f, 1f ) < 0.5f )
            {
                while( true )
                {
                    yield return null;
                }
            }

            ShotA Pa = BulletFactory.CreateShotA( Enemy.getPosition(), BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.YELLOW );
            Pa.SetFirstShotData(8.0f, 180f, 0f, 0f, null, ShotA.SDType.PLAYER, true);
            Pa.SetKillTime( 0.5f );
            for( int i=0; i<Dif_Num; ++i )
            {
                ShotA Ch = BulletFactory.CreateShotA( new Vector2( 0f, 0f ), BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.YELLOW  );
                // Each child is a tenth of the top speed slower than the one before, with the last
                // argument growing by 0.05 per child; on Hard the speeds run 5.8, 5.22, 4.64, 4.06
                // and 3.48.
                Ch.SetFirstShotData( Dif_Speed - Dif_Speed / 10 * i, 0, 0f, 0f, null,  ShotA.SDType.PLAYER, true, true, i * 0.05f);
                Pa.AddShot( 0.5f, Ch );
            }
            Pa.FireShot();
        }
    }
}
