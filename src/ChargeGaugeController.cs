/*
 * Drives a ring-shaped charge gauge. Awake builds a CircleGauge child that starts at the top and
 * is mirrored by a 180 degree y turn. SetGaugeValue sets the fill and raises ring and frame
 * opacity along with it, and LateUpdate blinks the ring while the value is exactly 1.
 */
using UnityEngine;

public class ChargeGaugeController : MonoBehaviour {

    [SerializeField]
    private GameObject GaugePrefab;
    private GameObject GaugeIns;
    private CircleGauge CGauge;

    [SerializeField]
    private SpriteRenderer GaugeFrameSRer;

    private float GaugeValue;
	// Use this for initialization
    void Awake()
    {
        GaugeIns = Instantiate(GaugePrefab, transform.position + Vector3.forward , Quaternion.identity) as GameObject;
        GaugeIns.transform.parent = transform;
        GaugeIns.transform.eulerAngles = new Vector3(0,180 , 90);
        CGauge = GaugeIns.GetComponent<CircleGauge>();
        CGauge.CircleSize = 1.0f;
        CGauge.SetPositionSize(36);
        CGauge.SetGaugeValue(0.0f);
        CGauge.SetGaugeWidth(0.08f);
        CGauge.SetMarerialColor( new Color(255.0f / 255.0f, 203.0f / 255.0f, 90.0f / 255.0f));

      
    }
    void Start () {
	}

	// Update is called once per frame
	void Update () {
 
    }

    void LateUpdate()
    {
        if (GaugeValue == 1.0f)
        {
            // The blink period is 0.5/3.75, about 0.133: the ring is opaque for the first half and
            // at 0.3 for the rest. Running in LateUpdate lets this override the 0.75 alpha that
            // SetGaugeValue set earlier in the frame.
            if (GameMaster.NowFrameTime % (0.5f/3.75f) < 0.25f/3.75f)
            {
                UpdateGaugeAlpha(1.0f);
            }
            else
            {
                UpdateGaugeAlpha(0.3f);
            }
        }
    }

    public void SetGaugeValue(float val)
    {
        GaugeValue = val;
        UpdateGaugeAlpha(val * 0.75f);
        Color c = GaugeFrameSRer.color;
        c.a = val * 0.75f;
        GaugeFrameSRer.color = c;
        CGauge.SetGaugeValue(val);
    }

    private void UpdateGaugeAlpha(float value)
    {
        Color colorValue = this.CGauge.GetMaterialColor();
        colorValue.a = value;
        CGauge.SetMarerialColor(colorValue);
    }
    private void UpdateGaugeValue(float value)
    {
        CGauge.SetGaugeValue(value / 1.0f);
    }
}
