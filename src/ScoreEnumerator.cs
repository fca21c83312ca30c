/*
 * Holds a column of ten score rows for one character and difficulty and fades them in or out
 * together. Awake stacks ScoreTextPrefab instances 0.48 units apart below this object, fills them
 * with entry (0,0) and deactivates the object; loadingInformation later refills them from
 * GameMaster.scoreData. Show reactivates the object, replays each row's unfold and fades alpha to
 * 1 over 0.3 seconds, while Hide fades to 0 over 0.15 seconds and then deactivates. scoreAlpha
 * holds the current level, so a new fade starts where the last one stopped.
 */
using MadLevelManager;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ScoreEnumerator : MonoBehaviour 
{
    private const float ScoreYSpan = 0.48f;

    [SerializeField]private GameObject ScoreTextPrefab;

    private ScoreInformations[] ScoreAry;

    public ScoreInformations[] scoreAry
    {
        get{return ScoreAry;}
    }
    float scoreAlpha=0;

    struct SAstruct
    {
        public float time;
        public float From;
        public float To;
        /// <summary>
        /// When true, the object is deactivated once the fade ends.
        /// </summary>
        public bool Sleep;
        public SAstruct(float From,float To ,float time,bool finishSleep)
        {
            this.time = time;
            this.From = From;
            this.To = To;
            this.Sleep = finishSleep;
            
        }

    }

    void Awake()
    {
        ScoreAry = new ScoreInformations[10];
        for (int i = 0; i < ScoreAry.Length; i++)
        {
            ScoreAry[i] = (Instantiate(ScoreTextPrefab, transform.position + Vector3.down * (ScoreYSpan) * i, Quaternion.identity) as GameObject).GetComponent<ScoreInformations>();
            ScoreAry[i].setAlpha(0.0f);
            ScoreAry[i].gameObject.transform.parent = transform;
        }
        scoreAlpha = 0;
        loadingInformation(0,0);
        // Deactivating the object stops its coroutines, so Show has to activate it before it
        // starts a fade.
        gameObject.SetActive(false);
    }
    public void Show()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        foreach (ScoreInformations SI in ScoreAry)
        {
            SI.Unfold();
        }
        StopCoroutine("ScoreAlphaThread");
        StartCoroutine("ScoreAlphaThread", new SAstruct(scoreAlpha,1.0f, 0.3f,false));
    }
    public void Hide()
    {
        // An inactive column is already hidden, and a coroutine cannot be started on an inactive
        // object, so Hide returns at once.
        if (!gameObject.activeSelf)
        {
            return;
        }
        StopCoroutine("ScoreAlphaThread");
        StartCoroutine("ScoreAlphaThread", new SAstruct(scoreAlpha,0.0f, 0.15f,true));
    }
    IEnumerator ScoreAlphaThread(SAstruct st)
    {
        float NowTime = 0;
        while (NowTime < st.time)
        {
            updateScoreAlpha(st.From + (st.To - st.From) * (NowTime / st.time));
            NowTime += GameMaster.dt;

            yield return null;
        }
        // The loop stops just short of the end, so the final value is set explicitly.
        updateScoreAlpha(st.To);

        if (st.Sleep)
        {
            gameObject.SetActive(false);
        }
    }

    public void updateScoreAlpha(float value)
    {
        scoreAlpha = value;

        foreach (ScoreInformations SI in ScoreAry)
        {
            SI.setAlpha(value);
        }

    }



    public void loadingInformation(int pID, int difficulty)
    {
        int ID = pID;
        int DifID = difficulty;

        // ScoreMatrix is indexed by character, then difficulty. Row i shows entry i with rank i+1,
        // and the loop expects the suite to hold at least ten entries.
        GameMaster.ScoreData.SuiteScore ss = GameMaster.scoreData.ScoreMatrix[ID, DifID];

        for (int i = 0; i < ScoreAry.Length; i++)
        {
            ScoreAry[i].rank = i + 1;
            ScoreAry[i].name = ss.scoreAry[i].name;
            ScoreAry[i].score = ss.scoreAry[i].score;
            ScoreAry[i].result = ss.scoreAry[i].result.ToString();
            ScoreAry[i].setDate(ss.scoreAry[i].month ,
                                ss.scoreAry[i].day ,
                                ss.scoreAry[i].year);
        }
    }

}
