/*
 * Drives one enemy with four coroutines that Initialize starts together: three endless firing
 * loops on periods of 1.9, 2.5 and 3 seconds, and one movement script. Each loop fires before its
 * first wait, so all three patterns fire at the start. The knife and kunai volleys then nominally
 * coincide every 15 seconds.
 */
using System.Collections;
using MyExtension;
using UnityEngine;

public class Enemy1A_TT : Enemy_1A_Base
{
    protected override void Initialize()
    {
        StartCoroutine("ATthread");
        StartCoroutine("ATthread2");
        StartCoroutine("ATthread3");
        StartCoroutine("MVthread");
    }

    private IEnumerator ATthread()
    {
        // The firing loops never end by themselves; they stop only when Unity stops this
        // component's coroutines, as on destroy or deactivation.
        while (true)
        {
            ShotA Shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.ARROW, ShotAInfo.Color.BLUE);
            Shot.SetFirstShotData(5f, 0f, 0f, 0f, null, ShotA.SDType.PLAYER);
            Shot.FireShot();
            yield return new WaitForSeconds(1.9f);
        }
    }

    private IEnumerator ATthread2()
    {
        while (true)
        {
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.GREEN, transform.position, 3, 8f, 6f, 0f, 0f, 0f, null, ShotA.SDType.PLAYER);
            yield return new WaitForSeconds(2.5f);
        }
    }

    private IEnumerator ATthread3()
    {
        while (true)
        {
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.AQUA, transform.position, 3, 10f, 4f, 0f, 0f, 0f, null, ShotA.SDType.PLAYER);
            yield return new WaitForSeconds(3f);
        }
    }

    private IEnumerator MVthread()
    {
        for (int i = 0; i < 5; i++)
        {
            Move(Vector3.zero, new Vector3(0f, -1f), 0.5f, MovingOrder.moveType.InOutSine);
            yield return new WaitForSeconds(0.5f);
        }
        // These two moves are issued in the same frame, with no wait between them.
        Move(Vector3.zero, new Vector3(4f, 0f), 1f, MovingOrder.moveType.Linear);
        Move(Vector3.zero, new Vector3(0f, -2f), 1f, MovingOrder.moveType.InSine);
        yield return new WaitForSeconds(1f);
        Move(Vector3.zero, new Vector3(0f, 10f), 0.5f, MovingOrder.moveType.InSine);
        yield return null;
    }
}
