/*
 * Builds a vertical menu from the Selections strings and handles its input. Awake creates one
 * GUISelectChild per string under this object and needs a BaseSelectOrderReceiver on the same
 * object, which is used without a null check; a DescriptReceiver is optional. Focus resets the
 * hold timers, notifies the receiver and runs FocusThread, which unfolds the children and sets
 * IsEnabled only after about 0.3 s. While enabled, Update moves selectingIndex with key repeat on
 * up and down and forwards left, right, Key1 and Key3 to the receiver with the current index. It
 * then lets each child update, and RemoveFocus disables input and folds the children.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// こんな感じの選択肢オブジェクト
/// 　０　しすてむOptions
///  1 ぶぅーむOptions
/// 必殺技Options
/// </summary>
public class GUISelections : MonoBehaviour {
    /// <summary>
    /// 　BulletTimeEffectが掛かってる時
    ///　IgnoreTimeScaleをtrueにして呼び出して欲しい
    /// </summary>
    public bool IgnoreTimeScale = false;

    private const float FirstMoveSpan = 0.249f;//ずっとボタン押した時最初のディレイ
    private const float LoopMoveSpan = 0.13f;//ずっとボタン押した時のディレイ

    [SerializeField]
    protected float child_Y_Span = 0.5f;
    public float Child_Y_Span { get { return child_Y_Span;} }

    [SerializeField]
    protected GameObject BaseChildPrefab;

    [HideInInspector]
    public BaseSelectOrderReceiver BSOReceiver;

    [SerializeField]
    protected string[] Selections;

    [HideInInspector]
    public GUISelectChild[] SelectChildAry;//選択肢
    private DescriptReceiver DRer;
    protected int selectingIndex;

    /// <summary>
    /// 入力許可フラグ
    /// </summary>
    [HideInInspector]
    public bool IsEnabled;

    /// <summary>
    /// 次に動くまでの時間。上
    /// </summary>
    private float nextMoveTimeU;

    /// <summary>
    /// ボタンを押してる時間。上
    /// </summary>
    private float PushingTimeU;

    /// <summary>
    /// 次に動くまでの時間。下
    /// </summary>
    private float nextMoveTimeD;

    /// <summary>
    /// ボタンを押してる時間。下
    /// </summary>
    private float PushingTimeD;

    protected virtual void Awake() {
        SelectChildAry = new GUISelectChild[Selections.Length];

        for (int i = 0; i < Selections.Length; i++) {
            // Each child is instantiated at this object's position and then parented.
            // IgnoreTimeScale is copied only here, so changing the parent's flag later does not
            // reach existing children.
            SelectChildAry[i] = (Instantiate(BaseChildPrefab, transform.position, Quaternion.identity) as GameObject).GetComponent<GUISelectChild>();
            SelectChildAry[i].IgnoreTimeScale = IgnoreTimeScale;
            SelectChildAry[i].transform.parent = transform;
            SelectChildAry[i].gameObject.layer = gameObject.layer;
            SelectChildAry[i].index = i;
            SelectChildAry[i].Parent = this;
            SelectChildAry[i].Text = Selections[i];
        }
        BSOReceiver = GetComponent<BaseSelectOrderReceiver>();
        DRer = GetComponent<DescriptReceiver>();
    }

    public int Index { get { return selectingIndex; } }


    /// <summary>
    /// 始まる時。
    /// </summary>
    public void Focus(bool InitIndex = true) {

        // Passing false keeps the last selectingIndex.
        if (InitIndex) { selectingIndex = 0; }
        ResetMTu();
        ResetMTd();
        BSOReceiver.Focus();
        StartCoroutine("FocusThread");
    }

    protected virtual IEnumerator FocusThread() {
        foreach (GUISelectChild ch in SelectChildAry) {
            // Children are snapped back to the parent's origin, so Unfold always slides them out
            // from the same point.
            ch.transform.localPosition = Vector3.zero;
            ch.updateBrightness(0.4f);
            ch.Unfold();
        }

        float time = 0;

        // Both branches wait about 0.3 s, the length of the children's unfold. Unscaled time adds
        // Realdt frame by frame, while scaled time uses one WaitForSeconds and breaks out.
        while (time < 0.3f) {
            if (IgnoreTimeScale)
            {
                time += GameMaster.Realdt;
            }
            else{
                yield return new WaitForSeconds(0.3f);
                break;
            }
            yield return null;
        }

        // Input opens only now, so presses during the unfold are ignored.
        IsEnabled = true;

        foreach (GUISelectChild ch in SelectChildAry) {
            if (ch.index == selectingIndex) { ch.OnCursor(); }
            else { ch.OffCursor(); }
        }

        if (DRer != null) {
            DRer.updateDescript(selectingIndex);
            DRer.ShowDescriptor();
        }

    }

    public virtual void RemoveFocus() {

        IsEnabled = false;
        foreach (GUISelectChild ch in SelectChildAry) {

            ch.Fold();
        }
    }

    protected virtual void Update() {
        if (IsEnabled) {
            InputVertical();
            InputHolizonal();
            BSOReceiver.ReceiverUpdate();

            foreach (GUISelectChild ch in SelectChildAry) {
                ch.ChildUpdate();
            }
        }
    }
    protected void ResetMTu() {
        nextMoveTimeU = 0;
        PushingTimeU = 0;
    }
    protected void ResetMTd() {
        nextMoveTimeD = 0;
        PushingTimeD = 0;
    }

    /// <summary>
    /// 縦の入力
    /// </summary>
    protected void InputVertical() {

        // Holding up and down together cancels both and resets their timers. While one
        // KeyInputStatus flag stays true, PushingTime grows until it reaches 0.249, and by then
        // nextMoveTime is already below zero. A single KeyInputDown moves once below, so the first
        // repeat comes about 0.25 s after the press and later ones every 0.13 s, at roughly 0.25,
        // 0.38 and 0.51 s.
        if (!(InputManager.KeyInputStatus.UP && InputManager.KeyInputStatus.DOWN)) {
            //上方向
            if (InputManager.KeyInputStatus.UP) {
                if (PushingTimeU >= FirstMoveSpan && nextMoveTimeU <= 0f) {
                    Up();
                    nextMoveTimeU = LoopMoveSpan;
                }

                if (IgnoreTimeScale){
                    PushingTimeU += GameMaster.Realdt;
                    nextMoveTimeU -= GameMaster.Realdt;
                }
                else{
                    PushingTimeU += GameMaster.dt;
                    nextMoveTimeU -= GameMaster.dt;
                }
            }
            else {
                ResetMTu();
            }


            //下方向
            if (InputManager.KeyInputStatus.DOWN) {
                if (PushingTimeD >= FirstMoveSpan && nextMoveTimeD <= 0f) {
                    Down();
                    nextMoveTimeD = LoopMoveSpan;
                }

                if (IgnoreTimeScale){
                    PushingTimeD += GameMaster.Realdt;
                    nextMoveTimeD -= GameMaster.Realdt;
                }
                else
                {
                    PushingTimeD += GameMaster.dt;
                    nextMoveTimeD -= GameMaster.dt;
                }
            }
            else {
                ResetMTd();
            }


        }
        //上下押してたらリセットしろ
        else {
            ResetMTu();
            ResetMTd();
        }


        // A single press moves once; a same-frame press of both directions is ignored.
        if (!(InputManager.KeyInputDown.UP && InputManager.KeyInputDown.DOWN)) {
            if (InputManager.KeyInputDown.UP) {
                Up();

            }
            else if (InputManager.KeyInputDown.DOWN) {
                Down();
            }
        }

    }

    private void Up() {
        AudioManager.PlaySound("Move");
        SelectChildAry[selectingIndex].OffCursor();
        selectingIndex--;
        // Wraps from the top to the last option, so index 0 of 3 becomes 2.
        if (selectingIndex < 0) {
            selectingIndex = SelectChildAry.Length - 1;
        }
        else {
            selectingIndex %= SelectChildAry.Length;
        }

        SelectChildAry[selectingIndex].OnCursor();
        if (DRer != null) { DRer.updateDescript(selectingIndex); }
    }

    private void Down() {
        AudioManager.PlaySound("Move");
        SelectChildAry[selectingIndex].OffCursor();
        selectingIndex++;

        // Wraps from the last option back to the first, so index 2 of 3 becomes 0.
        selectingIndex %= SelectChildAry.Length;
        SelectChildAry[selectingIndex].OnCursor();
        if (DRer != null) { DRer.updateDescript(selectingIndex); }
    }

    public void moveIndexTo(int index)
    {

        SelectChildAry[selectingIndex].OffCursor();
        selectingIndex = index;
        // Wraps values past the end, so 5 of 3 becomes 2. index must not be negative, since %
        // keeps the sign.
        selectingIndex %= SelectChildAry.Length;
        SelectChildAry[selectingIndex].OnCursor();
        if (DRer != null) { DRer.updateDescript(selectingIndex); }
    }


    /// <summary>
    /// 横入力
    /// </summary>
    protected virtual void InputHolizonal() {
        // Left wins over Right, Key1 and Key3 in one frame. When Left and Right arrive together,
        // only Key1 or Key3 is passed on.
        if (!(InputManager.KeyInputDown.LEFT && InputManager.KeyInputDown.RIGHT)) {
            if (InputManager.KeyInputDown.LEFT) {
                BSOReceiver.ReceiveOrder(selectingIndex, BaseSelectOrderReceiver.eOrderType.Left);
            }
            else if (InputManager.KeyInputDown.RIGHT) {
                BSOReceiver.ReceiveOrder(selectingIndex, BaseSelectOrderReceiver.eOrderType.Right);
            }
            else if (InputManager.KeyInputDown.Key1) {
                BSOReceiver.ReceiveOrder(selectingIndex, BaseSelectOrderReceiver.eOrderType.Enable);
            }
            else if (InputManager.KeyInputDown.Key3) {
                BSOReceiver.ReceiveOrder(selectingIndex, BaseSelectOrderReceiver.eOrderType.Disenable);
            }
        }
        else {
            if (InputManager.KeyInputDown.Key1) {
                BSOReceiver.ReceiveOrder(selectingIndex, BaseSelectOrderReceiver.eOrderType.Enable);
            }
            else if (InputManager.KeyInputDown.Key3) {
                BSOReceiver.ReceiveOrder(selectingIndex, BaseSelectOrderReceiver.eOrderType.Disenable);
            }

        }
    }







}
