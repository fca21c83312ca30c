/*
 * Fades a TextMeshPro label in or out with iTween, starting each time from the current alpha.
 * Focus and OutFocus take 0.3 seconds, and Select and OutSelect take 0.1 seconds. TextAlpha wraps
 * the alpha of the text colour, and iTween reaches it through updateTextAlpha.
 */
using MadLevelManager;
using UnityEngine;
using TMPro;

public class ScoreNameController : MonoBehaviour 
{

    TextMeshPro TMP;
    /// <summary>
    /// Before Awake finds the component, the setter does nothing and the getter returns 0.
    /// </summary>
    float TextAlpha
    {
        set
        {
            if (TMP != null)
            {
                Color c = TMP.color;
                c.a = value;
                TMP.color = c;
            }
        }
        get
        {
            if (TMP != null)
            {
                return (TMP.color.a / 255f);
            }
            return 0;
        }
    }
	void Awake () {
        TMP = GetComponent<TextMeshPro>();
        TextAlpha = 0;
	}
	
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}




    public void Focus()
    {
        iTween.ValueTo(
                gameObject,
                iTween.Hash(
                "from", TextAlpha,
                "to", 1.0f,
                "time", 0.3f,
                "onupdate", "updateTextAlpha")
         );
    }

    public void OutFocus()
    {
        iTween.ValueTo(
                gameObject,
                iTween.Hash(
                "from", TextAlpha,
                "to", 0.0f,
                "time", 0.3f,
                "onupdate", "updateTextAlpha")
         );
    }


    public void Select()
    {
        iTween.ValueTo(
                gameObject,
                iTween.Hash(
                "from", TextAlpha,
                "to", 1.0f,
                "time", 0.1f,
                "onupdate", "updateTextAlpha")
         );
    }

    public void OutSelect()
    {
        iTween.ValueTo(
                gameObject,
                iTween.Hash(
                "from", TextAlpha,
                "to", 0.0f,
                "time", 0.1f,
                "onupdate", "updateTextAlpha")
         );
    }

    /// <summary>
    /// This is the onupdate target that iTween invokes by name with each interpolated value.
    /// </summary>
    void updateTextAlpha(float value)
    {
        
        TextAlpha = value;
    }
}
