/*
 * Shows one line of text on a TextMeshPro and fades it in from transparent after an optional
 * delay. TextOut starts the fade coroutine by name, so Reset can stop it by the same name and hide
 * the text again.
 */
using TMPro;
using System.Collections;
using UnityEngine;

public class EndingArticleChild : MonoBehaviour
{
    private const float arrivalTime = 0.2f;
    private TextMeshPro TMP;

    public string Text
    {
        set
        {
            // Every accessor checks TMP, so without a TextMeshPro component the setters do nothing
            // and the getters return clear or zero.
            if(TMP != null)
            {
                TMP.text = value;
            }
        }
    }

    public Color textColor
    {
        get
        {
            if (TMP != null)
            {
                return TMP.color;
            }
            return Color.clear;
        }
        set
        {
            if (TMP != null)
            {
                TMP.color = value;
            }
        }
    }

    public float textAlpha
    {
        get
        {
            if(TMP != null)
            {
                return (float)TMP.color.a / 255f;
            }
            return 0f;
        }

        set
        {
            if (TMP != null)
            {
                Color temp = TMP.color;
                temp.a = value;
                TMP.color = temp;
            }
        }
    }

    private void Awake()
    {
        TMP = GetComponent<TextMeshPro>();
        textAlpha = 0f;
    }

    public void TextOut(string text, float? Delaytime = null)
    {
        Text = text;
        StartCoroutine("TextOutThread", Delaytime);
    }

    public void Reset()
    {
        textAlpha = 0f;
        StopCoroutine("TextOutThread");
    }

    IEnumerator TextOutThread(float? Delaytime)
    {
        // A null Delaytime skips the wait, so the fade starts at once.
        if(Delaytime != null)
        {
            yield return new WaitForSeconds((float)Delaytime);
        }
        float time = 0f;
        while (time < arrivalTime)
        {
            // Alpha is elapsed time over arrivalTime. With GameMaster.dt at 0.1 it is set to 0 and
            // then 0.5 on successive frames; time then reaches 0.2, the loop ends, and alpha is
            // set to exactly 1.
            textAlpha = (float)time / arrivalTime;
            time += GameMaster.dt;
            yield return null;
        }
        textAlpha = 1f;
    }

    void Start () {
		
	}
    void Update () {
		
	}
}
