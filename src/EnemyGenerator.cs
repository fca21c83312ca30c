/*
 * Releases posts as stage time passes. Start gathers the active leaf objects under ParentPost,
 * hides the parent and sorts the posts by z, which acts as each post's release time. Every Update
 * releases all posts whose z the stage clock has reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyGenerator : MonoBehaviour {
    [SerializeField]
    GameObject ParentPost;

    List<GameObject> PostList = new List<GameObject>();



    void Start() {
        // Must run before SetActive(false), because leaves are only taken while they are still
        // active in the hierarchy.
        GetChilds( ParentPost );
        ParentPost.SetActive( false );


        PostList.Sort( CompareByLength );
    }

    void GetChilds( GameObject obj ) {
        for( int i = 0; i < obj.transform.childCount; i++ ) {
            if( obj.transform.GetChild( i ).childCount == 0 ) {
                if( obj.transform.GetChild( i ).gameObject.activeInHierarchy ) {
                    PostList.Add( obj.transform.GetChild( i ).gameObject );
                }
            }
            else {
                GetChilds( obj.transform.GetChild( i ).gameObject );
            }
        }
    }



    void Update() {
        // Ascending order lets the loop stop at the first post still in the future.
        while( PostList.Count != 0 && BaseStageManager.StageTime >= PostList[0].transform.position.z ) {
            PostList[0].GetComponent<ObjectPoster>().Release();

            PostList.RemoveAt( 0 );
        }
    }







    static int CompareByLength( GameObject x, GameObject y ) {
        if( x.transform.position.z - y.transform.position.z > 0 ) {
            return 1;
        }

        if( x.transform.position.z == y.transform.position.z ) {
            return 0;
        }

        return -1;
    }
}
