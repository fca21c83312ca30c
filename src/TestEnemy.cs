/*
 * Moves along the nodes of its iTweenPath at constant speed for 7 seconds, while a coroutine fires
 * a bullet pattern once a second.
 */
using UnityEngine;
using System.Collections;

public class TestEnemy : MonoBehaviour {

	// Use this for initialization
    void Start () {
        StartCoroutine("Shooting1");
        iTweenPath itp = GetComponent<iTweenPath>();
        iTween.MoveTo(gameObject, iTween.Hash(
            "path", itp.nodes.ToArray(),
            "time", 7.0f,
            "easetype", iTween.EaseType.linear
            ));
    }
	
	// Update is called once per frame
	void Update () {
    }

    private IEnumerator Shooting1()
    {
        // Loops until the coroutine is stopped or the object is disabled or destroyed.
        while (true)
        {
            yield return new WaitForSeconds(1.0f);

            ShotA Shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.NORMAL_M , ShotAInfo.Color.RED);
            Shot.SetFirstShotData(3.0f, 0.0f, 0.0f, 0.0f,null,ShotA.SDType.PLAYER ,true,false);
            Shot.SetShotData(1f, 10f, 30f, -1f, 280f, 2f, ShotA.SDType.ABSOLUTE);
            Shot.SetShotData(3f + 0.01f, 1, 0, 0, 0, null, ShotA.SDType.ABSOLUTE);
            // Seven extra shots are attached to the first one at 3.0. Their second setting runs
            // -12, -8, ... 12 and their last runs 0, 0.1, ... 0.6.
            for (int i = 0; i < 7; i++)
            {
                ShotA Eight = BulletFactory.CreateShotA(Vector3.zero, BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.RED);
                Eight.SetFirstShotData(5, -12+4*i, 0,0, null, ShotA.SDType.PLAYER, true, true , i/10.0f);
                Shot.AddShot(3.0f, Eight , false);
            }
            Shot.FireShot(false);
            
        }
    }





}
