/*
 * Highlight sprite that follows a set of GUISpriteChild options. MoveTo places it at an option's
 * DefaultPosition plus RelativePosition, either instantly or over MoveTime. CursorUpdate pulses
 * its brightness, and Unfold and Fold fade it through iTween calling updateAplha by name.
 */
using UnityEngine;

public class GUISpriteCursor : MonoBehaviour {


    private SpriteRenderer SRer;
    public Vector2 RelativePosition;
    public GUISpriteChild[] ChildSelections;

    private float brightTime;

    public float MoveTime = 0.5f;

    public Color SpriteColor {

        get {
            if (SRer != null) {
                return SRer.color;
            }
            return Color.clear;
        }

        set {
            if (SRer != null) { SRer.color = value; }
        }
    }

    public float SpriteAlpha {

        get {
            if (SRer != null) {
                return SRer.color.a;
            }
            return 0f;
        }

        set {
            if (SRer != null) {
                Color temp = SRer.color;
                temp.a = value;
                SRer.color = temp;
            }
        }
    }

    void Awake() {
        SRer = GetComponent<SpriteRenderer>();
        SpriteAlpha = 0f;
    }

    void Start() {


    }
    /// <summary>
    /// 光る update
    /// </summary>
    public void CursorUpdate() {
        // Brightness swings between 0.6 and 1.0 and equals 1.0 while brightTime is 0. brightTime
        // grows by 6 per second of GameMaster.dt and is never reset here.
        updateBrightness(0.6f + (1f + Mathf.Cos(brightTime)) * 0.5f * 0.4f);
        brightTime += GameMaster.dt * 6f;
    }

    public void updateBrightness(float value) {
        Color temp = SpriteColor;
        temp.r = value;
        temp.g = value;
        temp.b = value;
        SpriteColor = temp;
    }

    public void Unfold() {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", SpriteAlpha,
            "to", 1f,
            "time", 0.3f,
            "onupdate", "updateAplha"
        ));
    }

    void updateAplha(float val) {
        SpriteAlpha = val;
    }

    public void Fold() {

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", SpriteAlpha,
            "to", 0f,
            "time", 0.5f,
            "onupdate", "updateAplha"
        ));
    }

    public void MoveTo(int index, bool quick = false) {

        // The index wraps, so 4 among 3 options picks option 1. DefaultPosition is set in each
        // child's Awake and is a local position, so it matches this cursor's localPosition only
        // when both share a parent.
        Vector3 destpos = ChildSelections[index % ChildSelections.Length].DefaultPosition + (Vector3)RelativePosition;
        print(destpos);
        if (quick) {
            transform.localPosition = destpos;
            return;
        }

        iTween.MoveTo(gameObject, iTween.Hash(
            "position", destpos,
            "islocal", true,
            "time", MoveTime,
            "easetype", iTween.EaseType.easeOutCubic
        ));
    }
}
