/*
 * Builds four concentric rings of StringPrefab instances under this object and spins each ring
 * about its local Z axis at its own speed. Awake creates the ring parents and fills them through
 * CreateStringCircle, which also records every MeshRenderer so SetAlpha can tint them all at once.
 * Update reads RotSpeedAry by ring index, so that array needs at least four entries.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class RotSpellStringsController : MonoBehaviour
{
    [SerializeField]private GameObject StringPrefab;

    GameObject[] Childs;
    List<MeshRenderer> MRerList = new List<MeshRenderer>();
    public float[] RotSpeedAry;

    public float MeshAlpha = 0.5f;
    void Awake()
    {
        Childs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            //生成と親子付け
            Childs[i] = new GameObject(i.ToString());
            Childs[i].transform.parent = transform;
            Childs[i].transform.localPosition = Vector3.zero;
            // The radius grows by 0.7 per ring and the piece count by two, from 7 pieces at radius
            // 2.5 to 13 pieces at radius 4.6.
            switch (i)
            {
                case 0:
                    CreateStringCircle(Childs[i], 2.5f, 7);
                    break;
                case 1:
                    CreateStringCircle(Childs[i], 3.2f, 9);
                    break;
                case 2:
                    CreateStringCircle(Childs[i], 3.9f, 11);
                    break;
                case 3:
                    CreateStringCircle(Childs[i], 4.6f, 13);
                    break;
            }
            
            
            
        }
    }
    void CreateStringCircle(GameObject Parent, float radius, int num)
    {
        for (int i = 0; i < num; i++)
        {
            MeshRenderer mrer = (Instantiate(StringPrefab) as GameObject).GetComponent<MeshRenderer>();
            MRerList.Add(mrer);
            mrer.transform.parent = Parent.transform;
            // Pieces are spaced evenly around the circle: with num 7, piece 2 sits at angle 4π/7,
            // scaled out to the ring's radius.
            mrer.transform.localPosition = new Vector3(Mathf.Cos(2 * Mathf.PI * i / num),
                                                       Mathf.Sin(2 * Mathf.PI * i / num),
                                                       0)*radius;

            // Each piece is rotated by its angle on the circle less a quarter turn, so every piece
            // has the same orientation relative to the circle.
            mrer.transform.localRotation = Quaternion.Euler(0, 0, -90f + 360f * i / num);

            
        }
    }

    void Start()
    {
     
    }

    void Update()
    {
        
        for (int i = 0; i < 4; i++)
        {
            Childs[i].transform.Rotate(0, 0, RotSpeedAry[i] * GameMaster.dt);
        }
    }
    public void SetAlpha(float a)
    {
        MeshAlpha = a;
        // RGB stays mid grey and the shader's tint alpha gets half the requested value, so a = 1
        // gives 0.5, while MeshAlpha keeps the unhalved value.
        Color c = new Color(0.5f, 0.5f, 0.5f, a / 2f);
        for (int i = 0; i < MRerList.Count; i++)
        {
             
            
            // Reading .material gives each renderer its own material instance, so only these
            // renderers change tint.
            MRerList[i].material.SetColor("_TintColor", c);
        }
    }
}
