/*
 * Loads either the title scene or the main shooting scene additively, chosen by the serialized
 * LoadScene value. It then sends LoadingComplete to its own GameObject and destroys that object.
 * For the shooting scene, it first starts STGManager's staged loading and waits for it to finish.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour {

	AsyncOperation async;

	[SerializeField] eLoadScene LoadScene;

	void Start () {
		switch(LoadScene){
		case eLoadScene.STG:
			StartCoroutine(STGThread());
			break;

		case eLoadScene.TITLE:
			StartCoroutine(TitleThread());
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator TitleThread(){
		async = Application.LoadLevelAdditiveAsync("Title");
		async.allowSceneActivation = true;
		async.priority = 0;
		yield return async;
		
		Debug.Log("Title Loading complete");
		
		// SendMessage reaches components on this same GameObject before it is destroyed.
		SendMessage("LoadingComplete");
		Destroy(gameObject);
	}

	IEnumerator STGThread(){
		async = Application.LoadLevelAdditiveAsync("MainSTG");
		async.allowSceneActivation = true;
		async.priority = 0;
		yield return async;
		
		// The manager is looked up only after MainSTG has loaded, because it lives in that scene.
		GameObject Obj = GameObject.FindWithTag("STGManager");
		if(!Obj){
			Debug.LogError("SceneLoader:STGManager is not finded!");
		}
		STGManager STGmgr = Obj.GetComponent<STGManager>();
		STGmgr.STG_Init();

		// Polls each frame until STGLoad has built the pools and added the stage.
		while (!STGmgr.IsSTGLoadFinish){
			yield return 0;
		}
		
		Debug.Log("STG Loading complete");
		SendMessage("LoadingComplete");
		Destroy(gameObject);
	}

	private enum eLoadScene{
		STG,
		TITLE
	};
	
}
