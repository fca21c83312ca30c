/*
 * Sprite version of a menu option owned by a GUISpriteSelections. Awake hides the sprite and
 * records its editor-placed local position as DefaultPosition. Unfold jumps to the parent's origin
 * and tweens back to that position while fading in, Fold fades out unless the option was entered,
 * and Enter blinks it. ChildUpdate acts only when IsActive, lighting the option at 1 when it
 * matches the parent's Index and at 0.4 otherwise. Color access is virtual so subclasses can draw
 * through another renderer.
 */
using UnityEngine;
using System.Collections;

public class GUISpriteChild : MonoBehaviour {
    /// <summary>
    /// 初期位置
    /// </summary>
    [HideInInspector]
    public Vector3 DefaultPosition;
    private SpriteRenderer SRer;
    protected GUISpriteSelections parent;


    public int index;
    protected float brightTime;
    public bool IsActive = false;

    [HideInInspector]
    public bool IsEntered;//一回選んだか

    public GUISpriteSelections Parent { set { parent = value; } }

    public virtual Color SpriteColor {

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

    public virtual float SpriteAlpha {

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

    protected virtual void Awake() {
        SRer = GetComponent<SpriteRenderer>();
        SpriteAlpha = 0f;

        DefaultPosition = transform.localPosition;
    }

    /// <summary>
    /// 始まる時、展開完了を呼び出し。
    /// </summary>
    public void Unfold() {
        transform.localPosition = Vector3.zero;
        iTween.MoveTo(gameObject, iTween.Hash(
            "position", DefaultPosition,
            "islocal", true,
            "time", 0.3f,
            "easetype", iTween.EaseType.easeOutCubic
        ));

        // iTween calls updateAplha by name on each step, so that method name must stay as it is
        // for the fades to work.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", SpriteAlpha,
            "to", 1f,
            "time", 0.3f,
            "onupdate", "updateAplha"
        ));
        IsEntered = false;
    }

    protected void updateAplha(float val) {
        SpriteAlpha = val;
    }

    public void Fold() {
        if (!IsEntered) {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", SpriteAlpha,
                "to", 0f,
                "time", 0.5f,
                "onupdate", "updateAplha"
            ));
        }
    }

    /// <summary>
    /// 1秒かけて点滅して終了する
    /// </summary>
    /// <param name="clearFinish">ture　エンター終わったら消える　false　エンター終わっても見える</param>
    public void Enter(bool clearFinish = true) {
        StartCoroutine("EnterThread", clearFinish);
        updateBrightness(1f);
        brightTime = 0f;
    }
    protected IEnumerator EnterThread(bool clearFinish) {
        IsEntered = true;
        float time = 0f;
        // Same eight alternating 0.049 s steps as the text option, timed only with GameMaster.dt
        // and never with Realdt.
        for (int i = 0; i < 8; i++) {
            time = 0f;
            switch (i % 2) {
                case 0:
                    updateAplha(0f);
                    break;
                case 1:
                    updateAplha(1f);
                    break;
            }
            while (time < 0.049f) {
                time += GameMaster.dt;
                yield return null;
            }
        }

        if (clearFinish) { updateAplha(0f); }
        yield return null;
    }

    public void ChildUpdate() {
        if (IsActive) {
            if (parent.Index == index) {

                updateBrightness(1f);
            }
            else {
                updateBrightness(0.4f);
            }
        }
    }

    public virtual void updateBrightness(float value) {
        // Reads SRer directly, without the null check the properties use, so a SpriteRenderer must
        // be present when this base version runs.
        Color temp = SRer.color;
        temp.r = value;
        temp.g = value;
        temp.b = value;
        SRer.color = temp;
    }
}
