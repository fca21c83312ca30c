/*
 * A shot action that fires a line of ten red kunai once, when its shot reaches the wall named by
 * posi. With "left" it fires toward 0° at x <= -5, with "right" toward 180° at x >= 5, and with
 * "up" toward 270° at y >= 5. Any other posi string never fires, including one that differs only
 * in casing.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_SquareU
{
    public class Cross : ShotA.CUniqueAction
    {
        /// <summary>
        /// Set after the one volley, so later ticks past the wall fire nothing. The loop still
        /// keeps polling on every tick.
        /// </summary>
        bool flag;
        string posi;
        public Cross(string position)
        {
            posi = position;
        }

        public override void Initialize()
        {
            StartMicroThread(Length());
        }

        private IEnumerator Length()
        {
            while (true)
            {
                if (Shot.getPosition().x <= -5.0f && flag == false && posi == "left")
                {
                    // Speeds run from 1 to 10 from the same point and angle, so the ten kunai
                    // string out into a line as they travel.
                    for (int i = 0; i < 10; i++)
                    {
                        BulletFactory.CreateShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED,
                                                   Shot.getPosition(), 1f + i, 0);
                    }
                    flag = true;
                }

                if (Shot.getPosition().x >= 5.0f && flag == false && posi == "right")
                {
                    for (int i = 0; i < 10; i++)
                    {
                        BulletFactory.CreateShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED,
                                                   Shot.getPosition(), 1f + i, 180);
                    }
                    flag = true;
                }

                if (Shot.getPosition().y >= 5.0f && flag == false && posi == "up")
                {
                    for (int i = 0; i < 10; i++)
                    {
                        BulletFactory.CreateShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED,
                                                   Shot.getPosition(), 1f + i, 270);
                    }
                    flag = true;
                }
                yield return null;
            }
        }
    }
}
