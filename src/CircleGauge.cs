/*
 * Draws an arc of a circle as a LineRenderer polyline, going counterclockwise from angle 0 through
 * a fraction of a full turn at radius CircleSize. SetPositionSize must run before SetGaugeValue,
 * since it allocates the vertex buffer the arc is built in.
 */
using UnityEngine;

public class CircleGauge : MonoBehaviour
{
    private LineRenderer LRer;
    private float GaugeValue;
    [SerializeField]
    public float CircleSize = 1;
    private Vector2[] VertexAry;
    [SerializeField]
    public int PositionSize = 10;

    void Awake()
    {
        LRer = GetComponent<LineRenderer>();

    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMarerialColor(Color c)
    {
        LRer.material.SetColor("_TintColor", c);
    }

    public Color GetMaterialColor()
    {
        return LRer.material.GetColor("_TintColor");
    }

    public void SetPositionSize(int num)
    {
        PositionSize = num;
        // Twice the segment count, while a full gauge needs PositionSize + 1 entries.
        VertexAry = new Vector2[PositionSize * 2];
    }

    public void SetGaugeWidth(float value)
    {
        LRer.SetWidth(value, value);
    }

    public void SetGaugeValue(float value)
    {
        if (value > 1.0f) { value = 1.0f; }
        else if (value < 0.0f) { value = 0.0f; }
        GaugeValue = value;
        UpdateGaugeBar();
    }
    private void UpdateGaugeBar()
    {
        // With 36 segments and a value of 0.1, n is 4: vertices sit at 0, 10, 20 and 30 degrees,
        // then the exact end at 36 degrees is appended.
        int n = (int)(GaugeValue * PositionSize ) + 1;

        int i = 0;
        for (; i < n; i++)
        {
            VertexAry[i].Set(CircleSize * Mathf.Cos(2 * Mathf.PI * i / PositionSize), CircleSize * Mathf.Sin(2 * Mathf.PI * i / PositionSize));
        }
        Vector2 p = new Vector2(CircleSize * Mathf.Cos(2 * Mathf.PI * GaugeValue), CircleSize * Mathf.Sin(2 * Mathf.PI * GaugeValue));

        // At 0.5 the end falls on vertex 18, so it is not added twice.
        if ((VertexAry[n - 1] - p).sqrMagnitude < 0.00001f)
        {
            LRer.SetVertexCount((int)n);
            for (i = 0; i < n; i++)
            {
                LRer.SetPosition(i, VertexAry[i]);
            }
        }
        else
        {
            LRer.SetVertexCount((int)n + 1);
            for (i = 0; i < n; i++)
            {
                LRer.SetPosition(i, VertexAry[i]);
            }
            LRer.SetPosition((int)i, p);
        }

    }

}
