/*
 * Slides a mesh between its authored position and HidePosition while fading its _TintColor alpha
 * between 0.5 and 0. Awake records the authored position and starts the mesh hidden and
 * transparent. Show and Hide both restart the same named coroutine, so a new request cancels the
 * one in flight and blends from wherever that one stopped.
 */
using MadLevelManager;
using UnityEngine;
using System.Collections;

public class SceneTitleManager : MonoBehaviour 
{

    MeshRenderer MRer;
    Material MRmat;

    public Vector3 HidePosition;
    Vector3 BasePosition;

    public bool IgnoreTimeScale = false;

    struct TransVals
    {
        public float time;
        public bool isShow;
        public TransVals(float time,bool IsShow)
        {
            this.time = time;
            this.isShow = IsShow;
        }
    }
    void Awake()
    {
        MRer = GetComponent<MeshRenderer>();
        MRmat = MRer.material;
        MRer.enabled = false;

        BasePosition = transform.position;
        transform.position = HidePosition;

        Color c = MRmat.GetColor("_TintColor");
        c.a = 0;
        MRmat.SetColor("_TintColor", c);
        
    }
	public void Show()
    {
        if (!MRer.enabled)
        {
            MRer.enabled = true;
        }
        // StopCoroutine by name only matches coroutines started through the string overload, so
        // StartCoroutine also has to use the name.
        StopCoroutine("TransThread");
        StartCoroutine("TransThread", new TransVals(0.3f,true));
    }
    public void Hide()
    {
        StopCoroutine("TransThread");
        StartCoroutine("TransThread", new TransVals(0.3f,false));
    }
    IEnumerator TransThread(TransVals TV)
    {
        
        // Starting from the current position and alpha instead of the endpoints lets an
        // interrupted transition carry on without a jump.
        Vector3 DatumPosition = transform.position;
        float datumAlpha = MRmat.GetColor("_TintColor").a;

      
        float targetAlpha;
        Vector3 TargetPosition;
        if (TV.isShow)
        {
            targetAlpha = 0.5f;
            TargetPosition = BasePosition;
        }
        else
        {
            
            targetAlpha = 0f;
            TargetPosition = HidePosition;

        }

        

        float time = 0;

        while (time < TV.time)
        {
            transform.position = DatumPosition + (TargetPosition - DatumPosition) * (time/TV.time);

            Color c = MRmat.GetColor("_TintColor");
            c.a = datumAlpha + (targetAlpha - datumAlpha) * (time/TV.time);
            MRmat.SetColor("_TintColor", c);

            if (IgnoreTimeScale)
            {
                time += GameMaster.Realdt;
            }
            else
            {
                time += GameMaster.dt;
            }
            yield return null;
        }

        // The loop exits before the fraction reaches 1, so the position is snapped to the target;
        // alpha keeps the value from the last step.
        transform.position = TargetPosition;

        // The renderer is turned off only once a hide completes, and Show turns it back on before
        // starting.
        if(!TV.isShow){MRer.enabled = false;}

    }
   
}
