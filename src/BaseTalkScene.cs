/*
 * Runs a two-character dialogue as a coroutine that advances one step at a time. Subclasses store
 * an IEnumerator in microthread, and each call to Next moves it to its next yield. A step advances
 * either on a Key1 press after WaitKey or when a WaitTime timer fires. Start builds the frame and
 * two text lines and fades the frame in, while TextOut, SetChara and MoveChara set what each step
 * shows. EndScene restores the STG frame, notifies TalkSceneManager and ReceiveObject, then
 * destroys the scene.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class BaseTalkScene : MonoBehaviour
{
    /// <summary>
    /// EndScene sends "EndTalk" to this object, so it must be assigned before the script reaches
    /// EndScene.
    /// </summary>
    [HideInInspector]
    public GameObject ReceiveObject;


    [SerializeField] GameObject MeshTextPrefab;
    [SerializeField] GameObject TextFramePrefab;

    /// <summary>
    /// The dialogue script, stepped by Next; once MoveNext reports the end it is set to null and
    /// later Next calls do nothing.
    /// </summary>
    protected IEnumerator microthread;

    /// <summary>
    /// Upper and lower text line, created in Start; TextOut fills index 0 and 1 from the first two
    /// newline-separated parts.
    /// </summary>
    TextMeshPro[] TextIns;
    SpriteRenderer TextFrame;

    [SerializeField] protected GameObject[] CharacterPrefabs;
    protected TalkSpriteController LeftCharacter;
    protected TalkSpriteController RightCharacter;

    protected enum MOVE
    {
        FRONT,
        BACK
    };

    protected enum SIDE
    {
        LEFT,
        RIGHT
    }

    protected enum eCharaColor
    {
        Reimu,
        Marisa,
        Aya,
        Meirin,
        Patchouli,
        Frandle,
        Remilia,
        Sakuya
    }


    /// <summary>
    /// Set by WaitKey and consumed by Update, so one key press advances exactly one step.
    /// </summary>
    bool WaitNextKey;

    static char[] delimiterChars = { '\n' };

    protected static float EndFadeTime = 0.26666f;

    /// <summary>
    /// Indexed by (int)eCharaColor, so the entries must stay in enum order; there are eight, one
    /// per enum value.
    /// </summary>
    protected static Color[] StringColor = { new Color(1, 1, 1),	//Reimu,
                                        new Color(1, 1, 1),		//Marisa,
                                        new Color(0.7f, 0.7f, 0.7f),		//Aya,
                                        new Color(1, 0.5f, 0.1f),		//Meirin,
                                        new Color(1, 0, 1),		//Patchouli,
                                        new Color(1, 0, 0),		//Frandle,
                                        new Color(1, 0, 0.2f),		//Remilia
                                        new Color(0.2f, 1, 0.2f)    //Sakuya
    };

    /// <summary>
    /// When true, Start switches the STG frame to SPREAD and EndScene switches it back to DEFAULT.
    /// </summary>
    public bool AutoSpread = true;


    // Use this for initialization
    protected virtual void Start()
    {


        TextFrame = (Instantiate(TextFramePrefab) as GameObject).GetComponent<SpriteRenderer>();
        TextFrame.gameObject.transform.parent = transform;

        TextIns = new TextMeshPro[2];
        TextIns[0] = (Instantiate(MeshTextPrefab, new Vector3(-3.9f, -2.7f, 0), Quaternion.identity) as GameObject).GetComponent<TextMeshPro>();
        TextIns[1] = (Instantiate(MeshTextPrefab, new Vector3(-3.9f, -3.36f, 0), Quaternion.identity) as GameObject).GetComponent<TextMeshPro>();

        TextIns[0].gameObject.transform.parent = transform;
        TextIns[1].gameObject.transform.parent = transform;

        UpdateTextFrameAlpha(0);

        // iTween calls UpdateTextFrameAlpha by name on this object on each update, so renaming
        // that method stops the fade; the frame settles at 0.55 alpha after 0.5 s.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 0.55f, "time", 0.5f, "onupdate", "UpdateTextFrameAlpha"));

        if (AutoSpread) STGManager.SetSTGFrame(STGManager.eSTGFrameStatus.SPREAD);
    }

    void UpdateTextFrameAlpha(float val)
    {
        Color col = TextFrame.color;
        col.a = val;
        TextFrame.color = col;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // Key presses only count while a WaitKey step is pending and the game is not paused.
        if (WaitNextKey && InputManager.KeyInputDown.Key1 && !STGManager.IsPausing)
        {
            // Cleared before Next so that a step calling WaitKey again is not overwritten
            // afterwards.
            WaitNextKey = false;
            Next();
        }
    }

    protected void Next()
    {
        if (microthread != null)
        {
            // Runs the script to its next yield; after the step that calls EndScene, MoveNext
            // returns false and the script is dropped.
            if (microthread.MoveNext() == false) microthread = null;
        }
    }

    protected void TextOut(string str, eCharaColor? c1 = null, eCharaColor? c2 = null)
    {
        // Only the first two parts are shown: "a\nb\nc" shows "a" and "b", and text without a
        // newline leaves the lower line empty.
        string[] splitText = str.Split(delimiterChars);
        TextIns[0].text = splitText[0];

        if (splitText.Length >= 2)
        {
            TextIns[1].text = splitText[1];
        }
        else
        {
            TextIns[1].text = string.Empty;
        }

        // With only c1 both lines take c1's colour; with neither both are white; c2 is ignored
        // unless c1 is given.
        if (c1.HasValue)
        {
            TextIns[0].color = StringColor[(int)c1.Value];;

            if( c2.HasValue )
            {
                TextIns[1].color = StringColor[(int)c2.Value];
            }
            else
            {
                TextIns[1].color = StringColor[(int)c1.Value];
            }
        }
        else
        {
            TextIns[0].color = Color.white;
            TextIns[1].color = Color.white;
        }

        // The colours set above have full alpha, so alpha is reset to 0 and tweened to 1 over 1/6
        // s, making each new line fade in.
        UpdateTextAlpha(0f);

        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f / 6f, "onupdate", "UpdateTextAlpha"));
    }


    void UpdateTextAlpha(float value)
    {
        Color TmpColor0 = (Color)TextIns[0].color;
        Color TmpColor1 = (Color)TextIns[1].color;

        TmpColor0.a = value;
        TmpColor1.a = value;

        TextIns[0].color = TmpColor0;
        TextIns[1].color = TmpColor1;
    }

    /// <summary>
    /// Replaces the character on that side: the old instance is destroyed and
    /// CharacterPrefabs[index] is instantiated under this scene, so index must lie inside the
    /// array.
    /// </summary>
    protected void SetChara(int index, SIDE side)
    {
        if (side == SIDE.LEFT)
        {
            if (LeftCharacter != null)
            {
                Destroy(LeftCharacter.gameObject);
            }

            LeftCharacter = (Instantiate(CharacterPrefabs[index]) as GameObject).GetComponent<TalkSpriteController>();
            LeftCharacter.gameObject.transform.parent = transform;
        }
        else if (side == SIDE.RIGHT)
        {
            if (RightCharacter != null)
            {
                Destroy(RightCharacter.gameObject);
            }

            RightCharacter = (Instantiate(CharacterPrefabs[index]) as GameObject).GetComponent<TalkSpriteController>();
            RightCharacter.gameObject.transform.parent = transform;
        }
    }

    /// <summary>
    /// The chosen side must already hold a character from SetChara, otherwise the call hits a null
    /// reference.
    /// </summary>
    protected void MoveChara(SIDE side, MOVE move)
    {
        if (side == SIDE.LEFT)
        {
            if (move == MOVE.FRONT)
            {
                LeftCharacter.GoFront();
            }
            else if (move == MOVE.BACK)
            {
                LeftCharacter.GoBack();
            }
        }
        else if (side == SIDE.RIGHT)
        {
            if (move == MOVE.FRONT)
            {
                RightCharacter.GoFront();
            }
            else if (move == MOVE.BACK)
            {
                RightCharacter.GoBack();
            }
        }
    }

    /// <summary>
    /// Fades the frame from its current alpha and both text lines to 0 over EndFadeTime; scenes
    /// wait that same time with WaitTime before calling EndScene.
    /// </summary>
    protected void FadeOutText()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", TextFrame.color.a, "to", 0f, "time", EndFadeTime, "onupdate", "UpdateTextFrameAlpha"));
        iTween.ValueTo(gameObject, iTween.Hash("from", TextIns[0].color.a / 255f, "to", 0f, "time", EndFadeTime, "onupdate", "UpdateTextAlpha"));
    }

    /// <summary>
    /// Destroying this object also removes the parented text lines, frame and characters.
    /// </summary>
    protected void EndScene()
    {
        if (AutoSpread) STGManager.SetSTGFrame(STGManager.eSTGFrameStatus.DEFAULT);

        TalkSceneManager.EndTalkScene();
        ReceiveObject.SendMessage("EndTalk");
        Destroy(gameObject);
    }

    /// <summary>
    /// The calling step should yield right after this, so the script pauses until Update sees Key1.
    /// </summary>
    protected void WaitKey()
    {
        WaitNextKey = true;
    }

    protected void WaitTime(float time)
    {
        // Invoke counts in scaled game time and calls invWaitTime, which advances the script
        // regardless of key input.
        Invoke("invWaitTime", time);
    }

    void invWaitTime()
    {
        Next();
    }

}
