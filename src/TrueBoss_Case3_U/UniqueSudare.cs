/*
 * A bullet behaviour that waits a 0.1 yield and then, forever, emits coloured kunai from the
 * bullet's current position at its current angle plus a fixed offset. The interval between kunai
 * and their acceleration depend on difficulty.
 */
using System.Collections;
using UnityEngine;
namespace TrueBoss_Case3_U
{
    public class UniqueSudare : ShotA.CUniqueAction
    {
        private float angle;
        private ShotAInfo.Color c;
        public UniqueSudare(float Angle,ShotAInfo.Color c)
        {
            angle = Angle;
            this.c = c;
        }
        public override void Initialize()
        {
            StartMicroThread(SideShot());

        }

        private IEnumerator SideShot()
        {

		    float Dif_Span;
		    float Dif_Accel;

		    switch(GameMaster.GameDifficulty)
		    {
		    case GameMaster.eDifficulty.Easy:
			    Dif_Span = 0.28f;
			    Dif_Accel = 2.6f;
			    break;
		    case GameMaster.eDifficulty.Normal:
			    Dif_Span = 0.2f;
			    Dif_Accel = 3.7f;
			    break;
		    default:
			    Dif_Span = 0.12f;
			    Dif_Accel = 5f;
			    break;
		    }

			yield return 0.1f;

			while (true)
			{
			    // Shot.Angle is read on every shot, so if the carrying bullet turns, the side
			    // stream follows its new heading.
			    BulletFactory.CreateShot01(BulletFactory.ShotAType.KUNAI,
                              c,
                              Shot.getPosition(), 0f, Shot.Angle + angle,
                              Dif_Accel, 0f,
                              10f,global::ShotA.SDType.ABSOLUTE,true ,true);
                              
				yield return Dif_Span;
				
			}
        }
    }
}
