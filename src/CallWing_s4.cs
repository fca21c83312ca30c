/*
 * Drives an enemy that flies in, fires two timed bullet phases scaled by difficulty, then sinks
 * away. Initialize starts the attack and movement coroutines together, so both timelines run in
 * parallel from spawn. The two coroutines share no state except the object's position, which the
 * attack reads on every volley, so shots follow wherever the motion has carried it.
 */
using UnityEngine;
using System.Collections;

public class CallWing_s4 : BigFaily_Base
{
    public enum MoveType
    {
        FromLeft,
        FromRight,
    }
    public MoveType moveType = MoveType.FromLeft;


    #region all routine
    protected override void Initialize()
    {
        StartCoroutine("AtThread");
        StartCoroutine("MvThread");
    }

    IEnumerator AtThread()
    {
        float Dif_Speed;
        int Dif_SeriesNum; int Dif_WayNum;
        float Dif_Speed2; int Dif_WayNum2; float Dif_Span2;
        // Any difficulty other than Easy or Normal takes the default, hardest values; every branch
        // assigns all six locals, which C# requires before they are read.
        switch (GameMaster.GameDifficulty)
        {
            default:
                {
                    Dif_Speed = 4; Dif_SeriesNum = 6; Dif_WayNum = 3;
                    Dif_Speed2 = 5; Dif_WayNum2 = 6; Dif_Span2 = 0.5f;
                }
                break;
            case GameMaster.eDifficulty.Easy:
                {
                    Dif_Speed = 2; Dif_SeriesNum = 3; Dif_WayNum = 2;
                    Dif_Speed2 = 3; Dif_WayNum2 = 4; Dif_Span2 = 1.2f;
                }
                break;
            case GameMaster.eDifficulty.Normal:
                {
                    Dif_Speed = 3; Dif_SeriesNum = 5; Dif_WayNum = 3;
                    Dif_Speed2 = 4; Dif_WayNum2 = 5; Dif_Span2 = 0.8f;
                }
                break;
        }

        yield return new WaitForSeconds(1.5f);
        // With the default values this is six volleys 0.1 s apart, each a 3-way fan spaced 90/3 =
        // 30 degrees, fired from two points one unit either side of the centre.
        for (int i = 0; i < Dif_SeriesNum; i++)
        {
            // KUNAI
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.AQUA, getPosition() + new Vector2(1, 0), Dif_WayNum, 90f / Dif_WayNum, Dif_Speed, 270, 0, 0, null, ShotA.SDType.ABSOLUTE);
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.AQUA, getPosition() - new Vector2(1, 0), Dif_WayNum, 90f / Dif_WayNum, Dif_Speed, 270, 0, 0, null, ShotA.SDType.ABSOLUTE);
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1.0f);
        // The volley count is 4 seconds divided by the interval, truncated: 0.5 gives 8 volleys,
        // and Easy's 1.2 gives 3.
        for (int i = 0; i < (int)(4 / Dif_Span2); i++)
        {
            // KNIFE
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.PURPLE, transform.position, Dif_WayNum2, 120f / Dif_WayNum2, Dif_Speed2, 270, 0, 0, null, ShotA.SDType.ABSOLUTE);
            yield return new WaitForSeconds(Dif_Span2);
        }
    }

    IEnumerator MvThread()
    {
        float MoveSide = 1;
        // FromRight flips the sign of every horizontal offset below, so the path mirrors.
        switch (moveType)
        {
            case MoveType.FromLeft: MoveSide = 1; break;
            case MoveType.FromRight: MoveSide = -1; break;
        }

        Move(Vector3.zero, new Vector3(0, 6), 2, MovingOrder.moveType.OutCubic);
        Move(Vector3.zero, new Vector3(9 * MoveSide, 0), 3, MovingOrder.moveType.OutSine);

        // The three-second wait lets the entry moves run before the slow 20-second descent is
        // issued.
        yield return new WaitForSeconds(3);
        Move(Vector3.zero, new Vector3(0, -15), 20, MovingOrder.moveType.InOutSine);
    }
    #endregion
}
