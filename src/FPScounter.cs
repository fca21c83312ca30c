/*
 * Shows the frame rate as TextMeshPro text, measured in real time over windows of at least 0.5
 * seconds. Only the singleton instance survives Awake, and it and its camera are kept across scene
 * loads.
 */
using UnityEngine;
using TMPro;

public class FPScounter : SingletonMonoBehaviour<FPScounter>
{

    private const float INTERVAL = 0.5f;

    [SerializeField]
    private GameObject FPSCamera;
    float oldTime;

    int  frame;
    float frameRate;
    TextMeshPro TM;

    void Awake()
    {
        if (this != SingletonMonoBehaviour<FPScounter>.Instance)
        {
            Destroy(FPSCamera);
            Destroy(gameObject);
            Debug.LogWarning("An instance of type is not Equal");
            return;
        }
        //シーンを跨いでも削除されない
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(FPSCamera);

        TM = GetComponent<TextMeshPro>();
    }

    void Start()
    {
        oldTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        frame++;
        float time = Time.realtimeSinceStartup - oldTime;   

        if (time >= INTERVAL)
        {
            // 31 frames over 0.52 s gives 59.615..., shown as 59.61 FPS: the text is cut, not
            // rounded, two digits after the point.
            frameRate = frame / time;
            string s = frameRate.ToString();
            int point = s.IndexOf(".");
            if (point != -1)
            {
                TM.text = s.PadRight(point + 3, '0').Substring( 0, point + 3) + " FPS";
            }
            else
            {
                TM.text = s + ".00 FPS";
            }
            oldTime = Time.realtimeSinceStartup;
            frame = 0;
        }

    }
}
