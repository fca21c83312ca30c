/*
 * Shows a small combo timer ring as two CircleGauge children built alike: the gauge, and a shadow
 * copy offset slightly right, down and back in z, both on this object's layer. ComboTimeUpdate
 * sets both to the same fill, so the shadow follows the gauge.
 */
using UnityEngine;

public class ComboTimeController : MonoBehaviour {

    [SerializeField]
    private GameObject CircleGaugePrefab;
    [SerializeField]
    private GameObject CircleGaugeShadowPrefab;
    private GameObject GaugeIns;
    private CircleGauge CGauge;
    private CircleGauge CGaugeShadow;

	// Use this for initialization
    void Awake()
    {
        GaugeIns = Instantiate(CircleGaugePrefab, transform.position, Quaternion.identity) as GameObject;
        GaugeIns.transform.parent = transform;
        GaugeIns.transform.eulerAngles = new Vector3(0, 180, 90);
        CGauge = GaugeIns.GetComponent<CircleGauge>();
        CGauge.CircleSize = 0.45f;
        CGauge.SetPositionSize(36);
        CGauge.SetGaugeValue(0.0f);
        CGauge.SetGaugeWidth(0.09f);
        GaugeIns.layer = gameObject.layer;


        //頂点で作成してないので画像にして出す
        GameObject shadowIns = Instantiate(CircleGaugeShadowPrefab, transform.position + new Vector3(0.02f, -0.02f, 0.10f), Quaternion.identity) as GameObject;
        CGaugeShadow = shadowIns.GetComponent<CircleGauge>();
        CGaugeShadow.transform.parent = transform;
        CGaugeShadow.transform.eulerAngles = new Vector3(0, 180, 90);
        CGaugeShadow.CircleSize = 0.45f;
        CGaugeShadow.SetPositionSize(36);
        CGaugeShadow.SetGaugeValue(0.0f);
        CGaugeShadow.SetGaugeWidth(0.09f);
        CGaugeShadow.gameObject.layer = gameObject.layer;

    }
    void Start()
    {
    }
    void Update()
    {

        
    }

    /// <summary>
    /// Private, so only code in this class or a call by method name reaches it. Values outside 0 to
    /// 1 are clamped by CircleGauge.
    /// </summary>
    private void ComboTimeUpdate(float val)
    {
        CGauge.SetGaugeValue(val);
        CGaugeShadow.SetGaugeValue(val);
    }
}
