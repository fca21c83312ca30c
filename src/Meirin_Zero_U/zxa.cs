/*
 * Aimed-series familiar with a lifetime. The constructor sets its motion, color and deletion time,
 * and Initialize starts Shoot. Shoot fires a player-aimed series of edge bullets each period until
 * the familiar's living time reaches DelTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace Meirin_Zero_U
{
	public class zxa : FamiliarEnemy.CLikeShotUniqueAct
	{
		//玉色
		float DelTime;
		ShotAInfo.Color Col;
		public zxa(float Speed, float Angle, float Accel, float AngularVel, float DelTime,
					ShotAInfo.Color color)
		{
			this.Angle = Angle;
			this.Speed = Speed;
			Aceleration = Accel;
			AngularVelocity = AngularVel;

			// Living-time limit checked after each period in Shoot.
			this.DelTime = DelTime;

			Col = color;
		}
		//Initialize
		public override void Initialize()
		{
			StartMicroThread(Shoot());
		}

		
		IEnumerator Shoot()
		{
			#region DIFC
			float Dif_Speed;         //玉の速さ
			float Dif_Accel;         //加速度
			int Dif_SeriesNum;      //撃つ数
			float Dif_Span;         //撃つ感覚

			switch (GameMaster.GameDifficulty)
			{
				case GameMaster.eDifficulty.Easy:

					Dif_Speed = 2f;
					Dif_Accel = 0f;
					Dif_SeriesNum = 1;
					Dif_Span = 4f;

					break;
				case GameMaster.eDifficulty.Normal:

					Dif_Speed = 2.5f;
					Dif_Accel = 2f;
					Dif_SeriesNum = 3;
					Dif_Span = 2.6f;

					break;
				case GameMaster.eDifficulty.Hard:
				case GameMaster.eDifficulty.Lunatic:
				default :

					Dif_Speed = 3f;
					Dif_Accel = 4f;
					Dif_SeriesNum = 5;
					Dif_Span = 1.2f;

					break;
			}
			#endregion
			yield return 0.1f;
			while (true)
			{
                BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.EDGE, Col,
                                            Enemy.getPosition(), Dif_SeriesNum, 1f / 30f, Dif_Speed, 0, Dif_Accel, 0,
			                                10, ShotA.SDType.PLAYER, true, true, null, true);

				yield return Dif_Span;
				// Checked only after each wait, so at least one series always fires. Deletion can
				// lag DelTime by up to one Dif_Span, for example 4 on Easy.
				if (DelTime <= Enemy.getLivingTime()) Enemy.Delete();
			}
		}
	}
}
