/*
 * Animates a menu arrow sprite. Focus fades its alpha up with iTween and, when that finishes,
 * starts a sine brightness flicker in Update; OutFocus fades it out and resets brightness to a dim
 * 0.4. Select jitters its local position at random for 0.1 seconds. Alpha and brightness share the
 * sprite's colour, so each helper rewrites only its own channels.
 */
using MadLevelManager;
using UnityEngine;
using System.Collections;

public class ScoreArrowController : MonoBehaviour {

    SpriteRenderer SRer;

    float BrightTime;

    Vector3 BaseLocalPosition;
    
    bool IsFocusing = false ;

    void Awake()
    {
        SRer = GetComponent<SpriteRenderer>();
         updateSpriteAlpha(0.0f);
        BaseLocalPosition = transform.localPosition;


        updateSpriteBrightness(0.4f);
    }
	void Start () {
	
	}
	
	void Update () 
    {
        if (IsFocusing)
        {
            // Brightness swings between 0.4 and 1.0, and BrightTime grows by ten per scaled
            // second, giving a period of about 0.63 seconds.
            updateSpriteBrightness(0.7f + 0.3f*Mathf.Sin(BrightTime));
            BrightTime += GameMaster.dt * 10;

        }
	}
    public  void Focus()
    {
        // iTween calls updateSpriteAlpha by name with each interpolated value, then calls
        // FocusComplete by name at the end.
        iTween.ValueTo(
                  gameObject,
                  iTween.Hash(
                  "from", SRer.color.a,
                  "to", 1.0f,
                  "time", 0.3f,
                  "onupdate", "updateSpriteAlpha",
            "oncomplete","FocusComplete")
           );
        

    }
    void FocusComplete()
    {
        IsFocusing = true;
        BrightTime = 0;
    }
    public void OutFocus()
    {
        iTween.ValueTo(
                  gameObject,
                  iTween.Hash(
                  "from", SRer.color.a,
                  "to", 0.0f,
                  "time", 0.3f,
                  "onupdate", "updateSpriteAlpha",
                  "oncomplete", "OutFocusComplete")
           );
    }
    void OutFocusComplete()
    {
        IsFocusing = false;
        updateSpriteBrightness(0.4f);
    }
    public void Select()
    {
        // Restarting resets any running shake, and ShakeThread returns to BaseLocalPosition first,
        // so an interrupted shake leaves no offset behind.
        StopCoroutine("ShakeThread");
        StartCoroutine("ShakeThread");
    }
    void updateSpriteAlpha(float value)
    {
        Color c = SRer.color;
        c.a = value;
        SRer.color = c;
    }
    void updateSpriteBrightness(float value)
    {
        Color c = SRer.color;
        c.r = value;
        c.g = value;
        c.b = value;
        SRer.color = c;
    }
    IEnumerator ShakeThread()
    {
        transform.localPosition = BaseLocalPosition;
        float shakeSize = 0.08f;
        float time = 0;
        while (time < 0.1f)
        {
            transform.localPosition = BaseLocalPosition + new Vector3(Random.Range(-shakeSize, shakeSize), Random.Range(-shakeSize, shakeSize));
            time += GameMaster.dt;
            yield return null;
        }
        // The loop exits while the last random offset is still applied, so the arrow is set back
        // to its base position here.
        transform.localPosition = BaseLocalPosition;
    }
}
