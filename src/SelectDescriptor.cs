/*
 * Shows a description text inside a frame sprite. Show runs two parallel iTween fades over 0.3
 * seconds, taking the frame to half alpha and the text to full, and Hide takes both back to 0.
 * updateText only replaces the text, and IgnoreTimeScale is passed to iTween so the fades can run
 * regardless of Unity's time scale.
 */
using UnityEngine;
using TMPro;
public class SelectDescriptor : MonoBehaviour 
{
    [SerializeField]
    SpriteRenderer FrameSRer;
    TextMeshPro TMP;

    public bool IgnoreTimeScale = false;

	void Awake ()
    {
        TMP = GetComponent<TextMeshPro>();
        // Starts fully transparent, so the first Show fades in from nothing.
        updateFrameAlpha(0f);
        updateTextAlpha(0f);
	}
	
	void Start () 
    {



	}

    void Update()
    { 
 
    }

	public void updateText(string text)
	{
		TMP.text = text;
	}
    public void Show()
    {
        // Each tween finds its callback through its onupdate name, so the frame and text fades run
        // side by side on the same object.
        iTween.ValueTo(gameObject,
             iTween.Hash(
             "from", FrameSRer.color.a,
             "to", 0.5f,
             "time", 0.3f,
             "onupdate", "updateFrameAlpha",
             "ignoretimescale",IgnoreTimeScale));

        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", TMP.color.a / 255f,
                "to", 1.0f,
                "time", 0.3f,
                "onupdate", "updateTextAlpha",
                "ignoretimescale", IgnoreTimeScale));

    }
    public void Hide()
    {
        iTween.ValueTo(gameObject,
             iTween.Hash(
             "from", FrameSRer.color.a,
             "to", 0.0f,
             "time", 0.3f,
             "onupdate", "updateFrameAlpha",
             "ignoretimescale", IgnoreTimeScale));

        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", TMP.color.a / 255f,
                "to", 0.0f,
                "time", 0.3f,
                "onupdate", "updateTextAlpha",
                "ignoretimescale", IgnoreTimeScale));
    }
    private void updateFrameAlpha(float value)
    {
        
        Color c = FrameSRer.color;
        c.a = value;
        FrameSRer.color = c;
    }
    private void updateTextAlpha(float value)
    {
        Color c = TMP.color;
        c.a = value;
        TMP.color = c;
    }
}
