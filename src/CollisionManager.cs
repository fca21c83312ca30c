/*
 * Each Update rebuilds snapshots of the player's bullets, the enemies, the player, the object
 * tagged "GlazeObject", the registered enemy shots and the damage spheres. It then tests fixed
 * pairings of these groups. Every pairing goes through HitCheckMySSV, which sweeps each circle of
 * one My_SSV_Collider against each circle of the other and, on a hit, calls Collide on both sides
 * with the other's details. Enemy shots are not found by hierarchy; they register through the
 * static SetShotACollider, which only works after Awake has set the instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionManager : MonoBehaviour {
    /// <summary>
    /// Pairs a GameObject with its My_SSV_Collider so the per-frame snapshot lists carry both.
    /// </summary>
    private class CSSV_Collider_Info {
        public GameObject GameObj;
        public My_SSV_Collider SSVCol;
    }

    /// <summary>
    /// Entries are only ever added here. Destroyed shots are skipped at snapshot time by Unity's
    /// null comparison, and inactive ones stay registered so they can take part again on a later
    /// frame.
    /// </summary>
    public List<My_SSV_Collider> ShotAColliderList = new List<My_SSV_Collider>();
    static CollisionManager Ins = null;




    void Awake() {
        Ins = this;
    }

    /// <summary>
    /// Calls made while no instance has run Awake are dropped, not queued.
    /// </summary>
    public static void SetShotACollider( My_SSV_Collider SSV ) {
        if( Ins ) {
            Ins.ShotAColliderList.Add( SSV );
        }
    }




    List<CSSV_Collider_Info> PlayerBullets_InfoList;

    List<CSSV_Collider_Info> EnemyObjects_InfoList;

    CSSV_Collider_Info Player_SSV_Info;
    CSSV_Collider_Info GlazeObject_SSV_Info;

    List<CSSV_Collider_Info> EnemyBullets_InfoList;


    /// <summary>
    /// Snapshots must be taken first. The glaze check runs before the player check, so a Collide
    /// call from a glaze hit can change a shot's CollideEnabled before the player is tested against
    /// it.
    /// </summary>
    void Update() {
        SetCollisionInfo();


        CollideCheck_Glaze();


        CollideCheck_EBullet_And_Player();


        CollideCheck_Enemy_And_Player();


        CollideCheck_PBullet_And_Objects();


        CollideCheck_DamageSphere_And_Objects();
    }








    /// <summary>
    /// Only direct children of each parent are visited, because iterating a Transform yields its
    /// immediate children. An entry is kept only if it is active in the hierarchy, has a
    /// My_SSV_Collider and is CollideEnabled at this moment.
    /// </summary>
    void SetCollisionInfo() {
        //player's bullet
        PlayerBullets_InfoList = new List<CSSV_Collider_Info>();
        // enemies and objects
        EnemyObjects_InfoList = new List<CSSV_Collider_Info>();



        // for player's bullet
        foreach( Transform Item in STGManager.PlayerBulletParent.transform ) {
            if( Item.gameObject.activeInHierarchy ) {
                My_SSV_Collider MyBCol = Item.gameObject.GetComponent<My_SSV_Collider>();

                if( !( MyBCol == null ) ) {
                    if( MyBCol.CollideEnabled ) {
                        CSSV_Collider_Info MyCBI = new CSSV_Collider_Info();
                        MyCBI.GameObj = Item.gameObject;
                        MyCBI.SSVCol = MyBCol;

                        PlayerBullets_InfoList.Add( MyCBI );
                    }
                }
            }
        }

        // for enemy
        foreach( Transform Item in STGManager.EnemyParent.transform ) {
            if( Item.gameObject.activeInHierarchy ) {
                My_SSV_Collider MyBCol = Item.gameObject.GetComponent<My_SSV_Collider>();

                if( !( MyBCol == null ) ) {
                    if( MyBCol.CollideEnabled ) {
                        CSSV_Collider_Info MyCBI = new CSSV_Collider_Info();
                        MyCBI.GameObj = Item.gameObject;
                        MyCBI.SSVCol = MyBCol;

                        EnemyObjects_InfoList.Add( MyCBI );
                    }
                }
            }
        }




        //for player
        Player_SSV_Info = new CSSV_Collider_Info();

        // A holder is created even when there is no player, leaving its fields null. The checks
        // that use it test STGManager.Player first.
        if( STGManager.Player ) {
            Player_SSV_Info.GameObj = STGManager.Player;
            Player_SSV_Info.SSVCol = STGManager.Player.GetComponent<My_SSV_Collider>();
        }




        //for glaze object
        GlazeObject_SSV_Info = new CSSV_Collider_Info();

        // FindWithTag yields at most one object, so only a single glaze object takes part. When
        // none is found, GameObj stays null and CollideCheck_Glaze does nothing.
        GameObject GlazeObject = GameObject.FindWithTag( "GlazeObject" );

        if( GlazeObject != null ) {
            GlazeObject_SSV_Info.GameObj = GlazeObject;
            GlazeObject_SSV_Info.SSVCol = GlazeObject.GetComponent<My_SSV_Collider>();
        }



		// for enemy bullets
		EnemyBullets_InfoList = new List<CSSV_Collider_Info> ();

        foreach( My_SSV_Collider MyBCol in ShotAColliderList ) {
            if( !( MyBCol == null ) ) {
                if( MyBCol.CollideEnabled && MyBCol.gameObject.activeInHierarchy ) {
					// after that , it should generate CSSV_Collider_Info
					CSSV_Collider_Info MyCBI = new CSSV_Collider_Info();
					MyCBI.GameObj = MyBCol.gameObject;
					MyCBI.SSVCol = MyBCol;

					EnemyBullets_InfoList.Add( MyCBI );
                }
            }
        }


    }








    // for collision check
    void CollideCheck_EBullet_And_Player() {
        // Each shot's CollideEnabled is read again at pair time, because Collide calls made
        // earlier in this Update may have changed it since the snapshot.
        if( STGManager.Player ) {
            if( Player_SSV_Info.SSVCol.CollideEnabled ) {
                foreach( CSSV_Collider_Info Enemy in EnemyBullets_InfoList ) {
                    if( Enemy.SSVCol.CollideEnabled ) {
                        HitCheckMySSV( Player_SSV_Info.SSVCol, Enemy.SSVCol );
                    }
                }
            }
        }
    }

    void CollideCheck_Glaze() {
        if( GlazeObject_SSV_Info.GameObj != null ) {
            if( GlazeObject_SSV_Info.SSVCol.CollideEnabled ) {
                foreach( CSSV_Collider_Info Enemy in EnemyBullets_InfoList ) {
                    if( Enemy.SSVCol.CollideEnabled ) {
                        HitCheckMySSV( GlazeObject_SSV_Info.SSVCol, Enemy.SSVCol );
                    }
                }
            }
        }
    }

    void CollideCheck_Enemy_And_Player() {
        if( STGManager.Player ) {
            if( Player_SSV_Info.SSVCol.CollideEnabled ) {
                foreach( CSSV_Collider_Info Enemy in EnemyObjects_InfoList ) {
                    // Re-checked because a Collide call earlier in this frame may have deactivated
                    // the enemy.
                    if( Enemy.GameObj.activeInHierarchy ) {
                        if( Enemy.SSVCol.CollideEnabled ) {
                            // Read inside the loop so that once a hit turns the player's collider
                            // off, the remaining enemies are not tested this frame.
                            if( Player_SSV_Info.SSVCol.CollideEnabled ) {
                                HitCheckMySSV( Player_SSV_Info.SSVCol, Enemy.SSVCol );
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A bullet's own flag is read only before its inner loop. A bullet disabled by a hit therefore
    /// still finishes testing the rest of the enemies.
    /// </summary>
    void CollideCheck_PBullet_And_Objects() {
        foreach( CSSV_Collider_Info PB in PlayerBullets_InfoList ) {
            if( PB.SSVCol.CollideEnabled ) {
                foreach( CSSV_Collider_Info Enemy in EnemyObjects_InfoList ) {
                    if( Enemy.GameObj.activeInHierarchy ) {
                        if( Enemy.SSVCol.CollideEnabled ) {
                            HitCheckMySSV( PB.SSVCol, Enemy.SSVCol );
                        }
                    }
                }
            }
        }
    }

    void CollideCheck_DamageSphere_And_Objects() {
        // Damage spheres are gathered here on each call from the direct children of
        // DamageSphereParent, with no activity filter. Only CollideEnabled gates them below.
        CSSV_Collider_Info[] DamageSphereCol = new CSSV_Collider_Info[DamageSphereFactory.DamageSphereParent.transform.childCount];
        int index = 0;
        foreach( Transform DSSingle in DamageSphereFactory.DamageSphereParent.transform ) {
            DamageSphereCol[index] = new CSSV_Collider_Info();
            DamageSphereCol[index].GameObj = DSSingle.gameObject;
            DamageSphereCol[index].SSVCol = DamageSphereCol[index].GameObj.GetComponent<My_SSV_Collider>();
            index++;
        }

        foreach( CSSV_Collider_Info DSCInfo in DamageSphereCol ) {
            if( DSCInfo.SSVCol.CollideEnabled ) {
                foreach( CSSV_Collider_Info Enemy in EnemyObjects_InfoList ) {
                    if( Enemy.GameObj.activeInHierarchy ) {
                        if( Enemy.SSVCol.CollideEnabled ) {
                            HitCheckMySSV( DSCInfo.SSVCol, Enemy.SSVCol );
                        }
                    }
                }
            }
        }
    }







    /// <summary>
    /// Tests axis-aligned overlap of two boxes centred at transform position plus Center, using
    /// strict comparisons so that touching edges do not count. Example: A at x 0 with Size.x 2
    /// spans -1 to 1, and B at x 2 with Size.x 2 spans 1 to 3; the test 1 &gt; 1 fails, so there is
    /// no hit.
    /// </summary>
    bool HitCheckBox( My_Box_Collider MBC1, My_Box_Collider MBC2 ) {
        if( MBC1.transform.position.x + MBC1.Center.x - MBC1.Size.x / 2 < MBC2.transform.position.x + MBC2.Center.x + MBC2.Size.x / 2 ) {
            if( MBC1.transform.position.x + MBC1.Center.x + MBC1.Size.x / 2 > MBC2.transform.position.x + MBC2.Center.x - MBC2.Size.x / 2 ) {
                if( MBC1.transform.position.y + MBC1.Center.y - MBC1.Size.y / 2 < MBC2.transform.position.y + MBC2.Center.y + MBC2.Size.y / 2 ) {
                    if( MBC1.transform.position.y + MBC1.Center.y + MBC1.Size.y / 2 > MBC2.transform.position.y + MBC2.Center.y - MBC2.Size.y / 2 ) {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Sweeps every circle pair of the two colliders and keeps one pair to report. A pair already
    /// overlapping at the start (ColTime null or not above zero) outranks any swept hit, and among
    /// those the deepest overlap wins. Among swept hits the earliest ColTime wins. shortTime also
    /// works as a flag: null means an overlap-at-start pair was chosen.
    /// </summary>
    void HitCheckMySSV( My_SSV_Collider SSV1, My_SSV_Collider SSV2 ) {
        Vector2? OutColiSSV1;
        Vector2? OutColiSSV2;
        float? ColTime;

        float? shortTime = 1;
        bool isCollide = false;
        float? durationLeft = null;
        My_SSV_Collider.Info HitSSVinfo1 = null;
        My_SSV_Collider.Info HitSSVinfo2 = null;

        //SSV1's SSV_Informations
        foreach( My_SSV_Collider.Info information1 in SSV1.SSV_Informations ) {
            //SSV2's SSV_Informations
            foreach( My_SSV_Collider.Info information2 in SSV2.SSV_Informations ) {
                if( HitCheckSSV(
                    SSV1.PosVec + information1.Center, SSV2.PosVec + information2.Center,
                    SSV1.uPosVec + information1.Center, SSV2.uPosVec + information2.Center,
                    information1.Radius, information2.Radius,
                    out OutColiSSV1, out OutColiSSV2, out ColTime ) ) {

                    isCollide = true;

                    if( ColTime != null && ColTime > 0 ) {
                        float length = information1.Radius + information2.Radius - ( OutColiSSV1.Value - OutColiSSV2.Value ).magnitude;
                        if( shortTime != null ) {
                            if( durationLeft == null || ColTime < shortTime.Value ) {
                                shortTime = ColTime;
                                durationLeft = length;

                                HitSSVinfo1 = information1;
                                HitSSVinfo2 = information2;
                            }
                        }
                    }
                    else {
                        // Overlap at the u-positions, that is, at sweep time zero. Example: radii
                        // 1 and 1 with centres 1.5 apart give 0.5.
                        float length = information1.Radius + information2.Radius - ( SSV1.uPosVec + information1.Center -
                            ( SSV2.uPosVec + information2.Center ) ).magnitude;

                        //はじき出し距離のあるほうを設定
                        if( durationLeft == null || shortTime != null || durationLeft.Value < length ) {
                            shortTime = null;
                            durationLeft = length;

                            HitSSVinfo1 = information1;
                            HitSSVinfo2 = information2;
                        }
                    }
                }
            }
        }

        // Both sides receive the same HitTime, where null means the pair was already overlapping.
        // Each Collide gets the other collider's data, SSV1 first.
        if( isCollide ) {
            SSV_Collide_Information CollisionContain1 = new SSV_Collide_Information();
            SSV_Collide_Information CollisionContain2 = new SSV_Collide_Information();

            CollisionContain1.SSV_Collider = SSV1;
            CollisionContain1.SSV_Infomations = SSV1.SSV_Informations;
            CollisionContain1.HitSSVinfo = HitSSVinfo1;
            CollisionContain1.HitTime = shortTime;

            CollisionContain2.SSV_Collider = SSV2;
            CollisionContain2.SSV_Infomations = SSV2.SSV_Informations;
            CollisionContain2.HitSSVinfo = HitSSVinfo2;
            CollisionContain2.HitTime = shortTime;

            SSV1.Collide( CollisionContain2 );
            SSV2.Collide( CollisionContain1 );
        }
    }






    // 当たり判定の結果 まだhitしない場合はnullが入る
    bool HitCheckSSV(
        Vector2 PosA, Vector2 PosB,
        Vector2 uPosA, Vector2 uPosB,
        float RadA, float RadB,
        out Vector2? Out_colli_A, out Vector2? Out_colli_B, out float? Out_ColTime ) {

        Out_colli_A = null;
        Out_colli_B = null;
        Out_ColTime = null;

        // Time t runs from 0 at the u-positions to 1 at the Pos positions. The offset from A to B
        // is MoveDistA + t * MoveDistAB, so MoveDistA is the offset at t 0 and MoveDistB the
        // offset at t 1.
        Vector2 MoveDistA = uPosB - uPosA;
        Vector2 MoveDistB = PosB - PosA;
        Vector2 MoveDistAB = MoveDistB - MoveDistA;

        float DD_AB = MoveDistAB.sqrMagnitude;

        // With no relative motion the pair overlaps either for the whole sweep or not at all, as
        // decided by the offset at t 0. ColTime stays null in this case.
        if( DD_AB == 0 ) {
            if( ( RadA + RadB ) * ( RadA + RadB ) > MoveDistA.sqrMagnitude ) {
                Out_colli_A = uPosA;
                Out_colli_B = uPosB;

                return true;
            }
            else {
                return false;
            }
        }

        // Setting the offset's length equal to RadA + RadB gives DD_AB t squared + 2 DM_AB t +
        // (DD_A - RR_AB squared) = 0. DMM_RR is a quarter of its discriminant, and it is negative
        // when the paths never come within contact distance.
        float DM_AB = Vector2.Dot( MoveDistA, MoveDistAB );
        float DD_A = MoveDistA.sqrMagnitude;
        float RR_AB = RadA + RadB;
        float DMM_RR = DM_AB * DM_AB - DD_AB * ( DD_A - RR_AB * RR_AB );
        if( DMM_RR < 0 ) {
            return false;
        }

        // t_End takes the minus root, so it is the earlier moment, when the circles start
        // touching; t_Start is when they separate. Example: A fixed at the origin and B moving
        // from (4,0) to (0,0), radii 1 and 1, give DD_AB 16, DM_AB -16 and DMM_RR 64, so t_End is
        // 0.5 and t_Start is 1.5, with B touching at (2,0).
        float t_Start = ( -DM_AB + Mathf.Sqrt( DMM_RR ) ) / DD_AB;
        float t_End = ( -DM_AB - Mathf.Sqrt( DMM_RR ) ) / DD_AB;

        Out_colli_A = uPosA + t_End * ( PosA - uPosA );
        Out_colli_B = uPosB + t_End * ( PosB - uPosB );
        Out_ColTime = t_End;

        //当たり判定の判定はここで行われている
        if( t_End > 1 || ( t_End < 0 && t_Start < 0 ) ) {
            return false;
        }
        else {
            // Reached when contact begins within the sweep or the circles already overlap at t 0.
            // In the second case t_End is negative, which HitCheckMySSV treats as an overlap from
            // the start.
            return true;
        }
    }
}
