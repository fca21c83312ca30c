/*
 * Keeps a single instance alive across scene loads and destroys queued GameObjects one per frame,
 * oldest first, spreading the destruction cost over several frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmartDestroyer : SingletonMonoBehaviour<SmartDestroyer> {

  void Awake() {
    // Any copy other than the cached instance destroys itself and stops there.
    if (this != Instance) {
      Destroy(this.gameObject);
      Debug.LogWarning("An instance of type is not Equal");
      return;
    }
    
    DontDestroyOnLoad(this.gameObject);
  }

  List<GameObject> DestroyList = new List<GameObject>();
  public static void AddSmartDestroy(GameObject obj){
    if(Instance){
      Instance.DestroyList.Add(obj);
    }
  }

  // Update is called once per frame
  void Update () {
    if(DestroyList.Count != 0){
      Destroy(DestroyList[0]);
      DestroyList.RemoveAt(0);
    }
  }
}
