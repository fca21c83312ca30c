/*
 * Shows a boss health ring on a CircleGauge child, split into segments by marker sprites. Awake
 * builds the ring hidden and empty, Start fades it in and fills it over two seconds, and
 * SetBossGaugeSell places the markers. For each segment the caller passes its HP to
 * setCurrentCellHP, after which Update maps the boss's HP onto that segment's arc.
 * removeCurrentCellHP closes the segment and moves to the next one, or fades the whole object out
 * after the last. Update does nothing until setParent has supplied the boss.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///ボス特有の処理をまとめる
/// </summary>
public class BossGaugeController : MonoBehaviour
{
    [SerializeField]
    private GameObject GaugePrefab;
    private GameObject GaugeIns;
    private CircleGauge CGauge;

    private BaseEnemy Boss;    

    private class HPCellinfo
    {
        public GameObject Obj;
        public SpriteRenderer SRer;
        public float Split;
    }
    /// <summary>
    /// Held in reverse order of the array given to SetBossGaugeSell, so entry 0 is the lower edge
    /// of the segment now shown.
    /// </summary>
    private List<HPCellinfo> HPBorderinfoList = new List<HPCellinfo>();

    // Gge表示上限
    private float UpperGauge = 1.0f;
    // Ggeバー表示下限
    private float LowerGauge;
    
    // Gge現在値 [ 0 ～ 1 ]
    private float CurrentGaugeValue = 1.0f;
    private int MaxHP;
    private bool IsSyncingHP = false;

    [SerializeField]
    private GameObject GaugeSplitPrefab;
    [SerializeField]
    private SpriteRenderer GaugeFrameSRer;
    [SerializeField]
    private SpriteRenderer GaugeFrameBackSRer;


    private Color GaugeColor;
    // Use this for initialization
    void Awake()
    {
        GaugeIns = Instantiate(GaugePrefab, transform.position + Vector3.forward, Quaternion.identity) as GameObject;
        GaugeIns.transform.parent = transform;
        // Turning 90 degrees about z moves the ring's starting point from the right side to the
        // top.
        GaugeIns.transform.eulerAngles = new Vector3(0, 0, 90);
        CGauge = GaugeIns.GetComponent<CircleGauge>();
        CGauge.gameObject.layer = (int)GameMaster.LayerData.UI;
        CGauge.CircleSize = 1.2f;
        CGauge.SetPositionSize(36);
        CGauge.SetGaugeValue(0.0f);
        CGauge.SetGaugeWidth(0.09f);
        GaugeColor = new Color(199.0f / 255.0f, 98.0f / 255.0f, 98.0f / 255.0f);
        CGauge.SetMarerialColor(GaugeColor);

        UpdateGaugeAlpha(0.0f);
        UpdateGaugeValue(0.0f);
    }
    // Use this for initialization
    void Start()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 0.5f, "time", 2.0f, "onupdate", "UpdateGaugeAlpha"));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 2.0f, "onupdate", "UpdateGaugeValue"));
    }
    // Update is called once per frame
    void Update()
    {
        if (Boss != null && IsSyncingHP)
        {
            updateGauge();
        }
    }

    private void updateGauge()
    {
        // Maps HP into the current segment: with LowerGauge 0.6, UpperGauge 1.0 and 50 of 100 HP,
        // the fill is 0.6 + 0.4 * 0.5 = 0.8.
        CurrentGaugeValue = LowerGauge + (UpperGauge - LowerGauge) * Boss.GetHP() / MaxHP;
        CGauge.SetGaugeValue(CurrentGaugeValue);
        // Below 20 percent HP the color flips every 0.1 of NowFrameTime. The dimmed color is
        // multiplied as a whole, so its alpha drops to 0.6, while the full color has alpha 1.
        if ((float)Boss.GetHP() / (float)MaxHP < 0.2f)
        {
            if (GameMaster.NowFrameTime % 0.2f < 0.1f)
            {
                CGauge.SetMarerialColor(GaugeColor);
            }
            else
            {
                CGauge.SetMarerialColor(GaugeColor * 0.6f);
            }
        }
    }

    public void SetBossGaugeSell(float[] Cells)
    {
       // Cells must hold at least one entry, since the first list entry is read after the loop.
       int length = Cells.Length;
       for (int i = length - 1; i >= 0; i--)
        {
            GameObject insBar = Instantiate(GaugeSplitPrefab, transform.position, Quaternion.identity) as GameObject;
            insBar.transform.parent = transform;
            insBar.layer = (int)GameMaster.LayerData.UI;
            // The marker's angle on the ring is offset by a quarter turn to match the ring's
            // rotation. A cell of 0.25 gives pi, which places the marker at (-1.2, 0) turned 270
            // degrees.
            float val = Cells[i] * 2.0f * Mathf.PI + Mathf.PI / 2.0f;
            insBar.transform.localPosition = new Vector3(1.2f * Mathf.Cos(val), 1.2f * Mathf.Sin(val));
            Quaternion Q = new Quaternion();
            Q.eulerAngles = new Vector3(0, 0, val / Mathf.PI * 180.0f + 90);
            insBar.transform.localRotation = Q;
            
            HPCellinfo info   = new HPCellinfo();
            info.Obj          = insBar;
            info.SRer         = insBar.GetComponent<SpriteRenderer>();
            info.Split        = Cells[i];
            HPBorderinfoList.Add(info);
        }
        UpperGauge = 1.00f;
        // With Cells {0, 0.3, 0.6} the list is [0.6, 0.3, 0], so the first segment spans 0.6 to
        // 1.0.
        LowerGauge = HPBorderinfoList[0].Split;
    }

    public void setCurrentCellHP(int hp)
    {
        MaxHP = hp;
        IsSyncingHP = true;
    }
    public bool removeCurrentCellHP()
    {
        // Stopping the sync first keeps Update from redrawing the old segment, and the color reset
        // ends any low-HP blink.
        IsSyncingHP = false;
        CGauge.SetGaugeValue(LowerGauge);
        CGauge.SetMarerialColor(GaugeColor);
        if (HPBorderinfoList.Count >= 2)
        {
            // Slides the window down one marker: from [0.6, 0.3, 0] the next segment spans 0.3 to
            // 0.6.
            UpperGauge = LowerGauge;
            Destroy(HPBorderinfoList[0].Obj);
            HPBorderinfoList.RemoveAt(0);
            LowerGauge = HPBorderinfoList[0].Split;
            return true;
        }
        else if (HPBorderinfoList.Count == 1)
        {
            // The last segment is over, so the ring fades out and false tells the caller that no
            // segment remains.
            Delete();
            return false;
        }
        return false;
    }

    /// <summary>
    /// 削除処理
    /// </summary>
    public void Delete()
    {
        // Fades from the 0.5 alpha reached in Start over one second, matching the delayed Destroy.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.5f, "to", 0.00f, "time", 1.0f, "onupdate", "UpdateGaugeAlpha"));
        Destroy(gameObject, 1.0f);
    }

    /// <summary>
    /// 親をセットする
    /// </summary>
    /// <param name="bb"></param>
    public void setParent(BaseEnemy bb) { Boss = bb; }

    #region iTween関数
    /// <summary>
    /// アルファ値の更新 (外部参照用)
    /// </summary>
    /// <param name="value">アルファ値</param>
    private void UpdateInGaugeAlpha(float value)
    {
        Color colorValue = this.CGauge.GetMaterialColor();
        colorValue.a = value;
        CGauge.SetMarerialColor(colorValue);
    }
    /// <summary>
    /// アルファ値の更新 (外部参照用)
    /// </summary>
    /// <param name="value">アルファ値</param>
    private void UpdateGaugeAlpha(float value)
    {
        // Called by name from the iTween onupdate keys. The ring takes the value itself, the frame
        // and markers take twice that, and the back frame takes 2 * 110/255 of it, so at 0.5 the
        // back frame is about 0.43.
        Color colorValue = this.CGauge.GetMaterialColor();
        colorValue.a = value;
        CGauge.SetMarerialColor(colorValue);

        colorValue = this.GaugeFrameSRer.color;
        colorValue.a = value * 2.0f;
        GaugeFrameSRer.color = colorValue;
        colorValue = this.GaugeFrameBackSRer.color;
        colorValue.a = value * 2.0f * 110.0f / 255.0f;
        GaugeFrameBackSRer.color = colorValue;

        foreach (HPCellinfo info in HPBorderinfoList)
        {
            colorValue = info.SRer.color;
            colorValue.a = value * 2.0f;
            info.SRer.color = colorValue;
        }

    }

    private void UpdateGaugeValue(float value)
    {
        CGauge.SetGaugeValue(value);
    }
    #endregion
}
