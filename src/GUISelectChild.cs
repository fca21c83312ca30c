/*
 * Drives one text option of a GUISelections menu. It fades and slides the option into place, moves
 * it sideways when the cursor lands on it, pulses its brightness while selected and blinks it when
 * chosen. The parent assigns index and Parent right after instantiating it, and Unfold,
 * ChildUpdate and updateBrightness all read the parent, so they must not run before that. Every
 * timer uses GameMaster.Realdt when IgnoreTimeScale is set and GameMaster.dt otherwise.
 */
using UnityEngine;
using System.Collections;
using TMPro;

/// <summary>
/// 子オブジェクトで選択肢のオブジェクト達
/// </summary>
public class GUISelectChild : MonoBehaviour {

    private GUISelections parent;

    /// <summary>
    /// 　BulletTimeEffectが掛かってる時
    ///　IgnoreTimeScaleをtrueにして呼び出して欲しい
    /// </summary>
    [HideInInspector]
    public bool IgnoreTimeScale = false;

    public int index;
    private TextMeshPro textMesh;

    private float brightTime;

    //一回選んだか
    private bool IsEntered;

    public GUISelections Parent { set { parent = value; } }

    public Color TextColor {

        get {
            if (textMesh!= null) {
                return textMesh.color; 
            }
            return Color.clear;
        }

        set {
            if (textMesh != null) { textMesh.color = value; }
        }
    }

    public float TextAlpha {

        get {
            if (textMesh!= null) {
                // TextMeshPro's color is a Color32 with channels 0 to 255, so this getter divides
                // the alpha by 255, giving the 0 to 1 scale the setter writes through Color.
                return textMesh.color.a / 255f;
            }
            return 0f;
        }

        set {
            if (textMesh != null){
                Color temp = textMesh.color;
                temp.a = value;
                textMesh.color = temp;
            }
        }
    }

    public string Text {
        set {

            if (textMesh != null){
                textMesh.text = value;
            }
        }
    }

    void Awake() {
        textMesh = GetComponent<TextMeshPro>();
    }

    void Start() {
        TextAlpha = 0f;
    }

    /// <summary>
    /// 始まる時、展開完了を呼び出し。
    /// </summary>
    public void Unfold() {
        // Slides to this option's row below the parent; with Child_Y_Span 0.5, index 2 ends at
        // local y -1.
        iTween.MoveTo(gameObject, iTween.Hash(
            "y", -parent.Child_Y_Span * index,
            "islocal", true,
            "time", 0.3f,
            "easetype", iTween.EaseType.easeOutCubic,
            "ignoretimescale", IgnoreTimeScale
        ));

        // Stopping by name first keeps a still-running Fold fade from fighting this one, and the
        // new fade starts from the current alpha.
        StopCoroutine("TextAlphaThread");
        StartCoroutine("TextAlphaThread", new TATstruct(TextAlpha, 1f, 0.3f));
        IsEntered = false;
    }

    void updateAplha(float val) {
        TextAlpha = val;
    }

    struct TATstruct{
        public float time;
        public float From;
        public float To;

        public TATstruct(float From ,float To , float time){
            this.time = time;
            this.From = From;
            this.To = To;
        }
    }

    /// <summary>
    /// Linear fade: with From 0, To 1 and time 0.3, alpha is 0.5 at NowTime 0.15. The yield comes
    /// before the time step, so the first frame shows From, and the final assignment lands exactly
    /// on To.
    /// </summary>
    IEnumerator TextAlphaThread(TATstruct st) {
        float NowTime = 0;
        while (NowTime < st.time) {
            TextAlpha = st.From + (st.To - st.From) * (NowTime / st.time);
            yield return null;

            if (IgnoreTimeScale){
                NowTime += GameMaster.Realdt;
            }
            else{
                NowTime += GameMaster.dt;
            }
        }
        TextAlpha = st.To;
    }



    public void Fold() {
        // An entered option is left alone, so its Enter blink is not faded away.
        if (!IsEntered) {
            StopCoroutine("TextAlphaThread");
            StartCoroutine("TextAlphaThread", new TATstruct( TextAlpha ,0f , 0.5f));
        }
    }

    public void ChildUpdate() {
        if (parent.Index == index) {

            BrighFunc();
        }
    }

    private void BrighFunc() {
        // Brightness swings between 0.5 and 1; at brightTime 0, cos gives 1 and the value is 0.5 +
        // 2 * 0.25 = 1. Because brightTime grows by 6 per second, one full pulse takes about 1.05
        // s.
        updateBrightness(0.5f + (1f + Mathf.Cos(brightTime)) * 0.5f * 0.5f);

        if (IgnoreTimeScale){
            brightTime += GameMaster.Realdt * 6.0f;
        }
        else{
            brightTime += GameMaster.dt * 6.0f;
        }

    }

    public void OnCursor() {
        iTween.MoveTo(gameObject, iTween.Hash(
        "x",0.5f,
        "islocal", true,
        "time", 0.3f,
        "easetype", iTween.EaseType.easeOutSine,
        "ignoretimescale", IgnoreTimeScale
        ));

        // Resetting the phase makes the pulse begin at full brightness.
        brightTime = 0f;
    }

    public void OffCursor() {
        iTween.MoveTo(gameObject, iTween.Hash(
        "x", 0f,
        "islocal", true,
        "time", 0.3f,
        "easetype", iTween.EaseType.easeOutSine,
        "ignoretimescale", IgnoreTimeScale
        ));

        updateBrightness(0.4f);
    }

    public void Enter(bool clearFinish = true) {
        StartCoroutine("EnterThread", clearFinish);
        updateBrightness(1f);
        brightTime = 0f;
    }
    IEnumerator EnterThread(bool clearFinish) {
        IsEntered = true;
        float time = 0f;
        // Eight steps alternate alpha 0 and 1, each lasting at least 0.049 s, so the blink takes
        // about 0.4 s and ends visible. clearFinish then hides the option.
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
                if (IgnoreTimeScale)
                {
                    time += GameMaster.Realdt;
                }
                else { time += GameMaster.dt; }
                yield return null;
            }
        }

        if (clearFinish) { updateAplha(0f); }
        yield return null;
    }


    public void updateBrightness(float value) {
        Color temp = TextColor;
        temp.r = value;
        temp.g = value;
        temp.b = value;
        TextColor = temp;

        // Mirrors the brightness onto the receiver's Indicator when one exists; the parent's
        // BSOReceiver itself must be set.
        if (parent.BSOReceiver.Indicator != null){
            parent.BSOReceiver.Indicator.UpdateChildBrightness(index, value);
        }
    }

}
