/*
 * Do places copies of Original in four rings of 11 around this object, each doubled in scale,
 * turned to follow its place on the ring and parented here. ReDo removes every child at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestArrange : MonoBehaviour {
    public GameObject Original;
	// Use this for initialization
	void Start () {
    }

    public void Do()
    {
        if(Original != null)
        {
            float YNum = 11;
            float XNum = 19.9f;
            for (int i = 0; i < 4; i++)
            {
                // Row heights are -19, -9.5, 0 and 9.5, doubled below to y offsets of -38, -19, 0
                // and 19.
                float Yval = 38.0f * i / 4 - 19.0f;
                for (int j = 0; j < YNum; j++)
                {
                    Quaternion Q = new Quaternion();
                    Q.eulerAngles = new Vector3(-90, -(j / YNum) * 2.0f * Mathf.PI * 180.0f / Mathf.PI, 0);
                    GameObject obj = Instantiate(Original, Vector3.zero, Q) as GameObject;
                    obj.transform.localScale = obj.transform.localScale *2.0f;
                    obj.transform.position = transform.position + new Vector3(XNum * Mathf.Cos((float)j/ ((float)YNum) * 2.0f * Mathf.PI),Yval * 2.0f,XNum * Mathf.Sin((float)j/ ((float)YNum) * 2.0f * Mathf.PI));
                    obj.transform.parent = transform;
                }
            }
        }
    }
    public void ReDo()
    {
        List<GameObject> GOList = new List<GameObject>();
        // Children are collected first, so destroying them does not change the transform list
        // while it is walked.
        foreach(Transform child in transform)
        {
            GOList.Add(child.gameObject);
        }
        for (int i = GOList.Count-1; i >= 0; i--)
        {
            DestroyImmediate(GOList[i]);
        }
    }
}
