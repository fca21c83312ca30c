/*
 * Controls a dialogue portrait sprite. It starts fully transparent, takes its expression from
 * Sprites, and animates with iTween value tweens that call the private setters below by name,
 * passing each frame's value to UpdateAlpha, UpdateXpos, UpdateYpos or UpdateBrightness. GoFront
 * and GoBack move the sprite to a set position while raising or dimming it, and FadeOutCharactor
 * fades it while moving it to FadePosition. X, y and color run as separate tweens of equal length.
 */
using UnityEngine;

public class TalkSpriteController : MonoBehaviour {

    #region SerializeField
    [SerializeField]    protected Vector3 FrontPosition;
    [SerializeField]    protected Vector3 BackPosition;
    [SerializeField]    protected Vector3 FadePosition;
    #endregion


    #region PrivateField
    protected SpriteRenderer SRer;
    [SerializeField]     protected Sprite[] Sprites;
    #endregion

    #region Time
    /// <summary>
    /// Durations in seconds; being static, they are shared by every instance.
    /// </summary>
    protected static float transFrontTime     = 0.16666f;
    protected static float transBackTime      = 18.0f / 60.0f;
    protected static float fadeInTime         = 0.26666f;
    protected static float fadeOutTime        = 0.26666f;
    #endregion

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake () {
        SRer = GetComponent<SpriteRenderer>();
        // The sprite stays hidden until FadeInCharactor raises the alpha.
        UpdateAlpha(0.0f);
    }



	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {

    }


    #region Sprite

    //////////////////////////////
    ///           立ち絵関係    ///
    /////////////////////////////


    /// <summary>
    /// 表情差分の設定
    /// </summary>
    /// <param name="index">表情差分のインデックス</param>
    public void SetSpriteIndex(int index)
    {
        // Unlike SetSprite, this index is not checked, so it must lie within Sprites.
        SRer.sprite = Sprites[index];
    }

    /// <summary>
    /// 立ち絵表示処理
    /// </summary>
    public void FadeInCharactor()
    {
        // Starting from the current alpha lets a fade begun midway continue without a jump, though
        // it still lasts the full fadeInTime.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", SRer.color.a,
                "to", 1.0f,
                "time", fadeInTime,
                "onupdate", "UpdateAlpha"));
    }

    /// <summary>
    /// 立ち絵非表示処理
    /// </summary>
    public void FadeOutCharactor()
    {
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", SRer.color.a,
                "to", 0.0f,
                "time", fadeOutTime,
                "onupdate", "UpdateAlpha"));
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", transform.position.x,
                "to", FadePosition.x,
                "time", fadeOutTime,
                "onupdate", "UpdateXpos"));
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", transform.position.y,
                "to", FadePosition.y,
                "time", fadeOutTime,
                "onupdate", "UpdateYpos"));
    }

    public void SetSprite(int val)
    {
        // Out-of-range values log an error and leave the current sprite shown.
        if (val < 0 || val >= Sprites.Length)
        {
            Debug.LogError("Charactor Sprite is out of length!!");
            return;
        }
        SRer.sprite = Sprites[val];
    }


    public void GoFront()
    {
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", transform.position.x,
                "to", FrontPosition.x,
                "time", transFrontTime,
                "onupdate", "UpdateXpos"));
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", transform.position.y,
                "to", FrontPosition.y,
                "time", transFrontTime,
                "onupdate", "UpdateYpos"));
        // Only the red channel is tweened, but UpdateBrightness writes it to red, green and blue
        // alike, so the tint stays gray and red stands for all three.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", SRer.color.r,
                "to", 1.0f,
                "time", transFrontTime,
                "onupdate", "UpdateBrightness"));
    }

    public void GoBack()
    {
        // Moving back uses an ease-in curve and takes longer than moving forward.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", transform.position.x,
                "to", BackPosition.x,
                "time", transBackTime,
                "onupdate", "UpdateXpos",
                "easetype", iTween.EaseType.easeInSine));
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", transform.position.y,
                "to", BackPosition.y,
                "time", transBackTime,
                "onupdate", "UpdateYpos",
                "easetype", iTween.EaseType.easeInSine));
        // A value of 0.5 leaves the sprite at half brightness while it stands back.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", SRer.color.r,
                "to", 0.50f,
                "time", transBackTime,
                "onupdate", "UpdateBrightness"));
    }


    /// <summary>
    /// アルファ値の更新 (Character外部参照用)
    /// </summary>
    /// <param name="value">アルファ値</param>
    private void UpdateAlpha(float value)
    {
        // Only alpha changes; the tint set by UpdateBrightness is kept.
        Color colorValue = this.SRer.color;
        colorValue.a = value;
        SRer.color = colorValue;
    }

    /// <summary>
    /// 輝度値の更新 (Character外部参照用)
    /// </summary>
    /// <param name="value">輝度値</param>
    private void UpdateBrightness(float value)
    {
        Color colorValue = this.SRer.color;
        colorValue.r = value;
        colorValue.g = value;
        colorValue.b = value;
        SRer.color = colorValue;
    }


    private void UpdateXpos(float val)
    {
        // Going through Vector2 leaves z at 0 when the position is written back.
        Vector2 pos = transform.position;
        pos.x = val;
        transform.position = pos;
    }

    private void UpdateYpos(float val)
    {
        Vector2 pos = transform.position;
        pos.y = val;
        transform.position = pos;
    }
    #endregion

}
