/*
 * Presents one score row through five TextMeshPro fields: rank, name, score, result and date. The
 * rank and score properties keep an int copy and write its text, while name and result read and
 * write the text directly. Awake records the laid-out world position, and Unfold snaps the row to
 * its parent's origin so that MoveThread can ease it back to that position over 0.3 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TMPro;
public class ScoreInformations : MonoBehaviour 
{
    [SerializeField]
    private TextMeshPro RankTMpro;
    [SerializeField]
    private TextMeshPro NameTMpro;
    [SerializeField]
    private TextMeshPro ScoreTMpro;
    [SerializeField]
    private TextMeshPro ResultTMpro;
    [SerializeField]
    private TextMeshPro DateTMpro;


    private int m_rank;

    public Vector3 getNameTMPosition()
    {
        return NameTMpro.transform.position;
    }
    public int rank
    {
        get
        {
            return m_rank;
        }
        set
        {
            m_rank = value;
            RankTMpro.text = value.ToString();
        }
    }
    /// <summary>
    /// This property hides Unity's Object.name, so setting it changes the displayed text and not
    /// the GameObject's name.
    /// </summary>
    public string name
    {
        get
        {
            return NameTMpro.text;
        }
        set
        {
            NameTMpro.text = value;

        }
    }
    private int m_score;
    public int score
    {
        get
        {
            return m_score;
        }
        set
        {
            m_score = value;
            ScoreTMpro.text = value.ToString();
        }
    }

    public string result
    {
        get
        {
            return ResultTMpro.text;
        }
        set
        {
            ResultTMpro.text = value;

        }

    }
    /// <summary>
    /// Month and day are zero-padded to two digits and the year is left as given, so (3, 7, 5)
    /// gives 03/07/5.
    /// </summary>
    public void setDate(int month, int day, int year)
    {
        string monthS;
        if (month <= 9)
        {
            monthS = "0" + month.ToString();
        }
        else
        {
            monthS = month.ToString();
        }
        string dayS;
        if (day <= 9)
        {
            dayS = "0" + day.ToString();
        }
        else
        {
            dayS = day.ToString();
        }
        string yearS = year.ToString();
        DateTMpro.text = monthS + "/" + dayS + "/" + yearS;
    }
    /// <summary>
    /// One colour, taken from the rank field, is written to all five fields, so they share RGB as
    /// well as alpha.
    /// </summary>
    public void setAlpha(float value)
    {
        Color c = RankTMpro.color;
        c.a = value;

        RankTMpro.color = c;
        NameTMpro.color = c;
        ScoreTMpro.color = c;
        ResultTMpro.color = c;
        DateTMpro.color = c;
    }

    public void setBrightness(float value)
    {
        Color c = new Color(value, value, value, RankTMpro.color.a / 255f);

        RankTMpro.color = c;
        NameTMpro.color = c;
        ScoreTMpro.color = c;
        ResultTMpro.color = c;
        DateTMpro.color = c;

    }
    public void Unfold()
    {
        // Snapping to the parent origin before the move makes every unfold start from the column's
        // anchor point.
        transform.localPosition = Vector3.zero;
        StopCoroutine("MoveThread");
        StartCoroutine("MoveThread");
    }
    IEnumerator MoveThread()
    {
        float time = 0;

        Vector3 startPosition = transform.position;
        while (time < 0.3f)
        {
            // easeSine maps 0..1 to sin(x·π/2), which starts fast and slows at the end; halfway
            // through, the row has covered about 71% of the distance.
            transform.position = startPosition + (StandardPosition - startPosition)* easeSine(time/0.3f);
            time += GameMaster.dt;


            yield return null;
        }
        transform.position = StandardPosition;

    }
    private float easeSine(float val)
    {
        return Mathf.Sin(val*0.5f*Mathf.PI);
    }

    /// <summary>
    /// Set in Awake, before any Unfold has moved the row, so it holds the row's laid-out world
    /// position.
    /// </summary>
    Vector3 StandardPosition;
    void Awake()
    {
        StandardPosition = transform.position;
    }
}
