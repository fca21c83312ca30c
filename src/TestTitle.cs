/*
 * Runs a keyboard-driven title screen for testing. A coroutine asks in turn for the player unit,
 * the difficulty and the stage, storing each choice in GameMaster's static settings. It then sets
 * the game mode and loads STGLoadScene asynchronously. Meanwhile W, E and R switch the graphics
 * quality and its label at any time.
 */
using UnityEngine;
using System.Collections;

public class TestTitle : MonoBehaviour {

    TextMesh TM;
    [SerializeField] TextMesh QualityText;
	// Use this for initialization
    void Awake()
    {
        // Restores normal speed, so a time scale changed earlier does not carry into this screen.
        Time.timeScale = 1.0f;
    }
    void Start () {
        TM = GetComponent<TextMesh>();
        StartCoroutine(Thread());
        setGQua(GameMaster.eGraphicsQuality.MEDIUM);
    }
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown("w"))
        {
            setGQua(GameMaster.eGraphicsQuality.LOW);
        }
        else if (Input.GetKeyDown("e"))
        {
            setGQua(GameMaster.eGraphicsQuality.MEDIUM);
        }
        else if (Input.GetKeyDown("r"))
        {
            setGQua(GameMaster.eGraphicsQuality.HIGH);
        }
    }
    void setGQua(GameMaster.eGraphicsQuality eGq)
    {
        GameMaster.SetGraphicsQuality(eGq);
        // Other enum values leave the label unchanged.
        switch (eGq)
        {
            case GameMaster.eGraphicsQuality.LOW:
                QualityText.text = "Low";
                break;
            case GameMaster.eGraphicsQuality.MEDIUM:
                QualityText.text = "Medium";
                break;
            case GameMaster.eGraphicsQuality.HIGH:
                QualityText.text = "High";
                break;
        }
    }


    IEnumerator Thread()
    {
        TM.text = "PressKey :  1:Reimu , 2:Marisa";
        while (true)
        {
            // Checked once per frame; if both keys go down in the same frame, 1 wins.
            if (Input.GetKeyDown("1"))
            {
                GameMaster.playerUnitID = GameMaster.ePlayerID.Reimu;
                break;
            }
            if (Input.GetKeyDown("2"))
            {
                GameMaster.playerUnitID = GameMaster.ePlayerID.Marisa;
                break;
            }
            yield return null;
        }
        // GetKeyDown stays true for the whole frame, so waiting one frame keeps the key that ended
        // this prompt from also answering the next one, which also listens for 1 and 2.
        yield return null;

        TM.text = "PressKey :  1:Easy , 2:Normal , 3:Hard";
        while (true)
        {
            if (Input.GetKeyDown("1"))
            {
                GameMaster.GameDifficulty = GameMaster.eDifficulty.Easy;
                break;
            }
            if (Input.GetKeyDown("2"))
            {
                GameMaster.GameDifficulty = GameMaster.eDifficulty.Normal;
                break;
            }
            if (Input.GetKeyDown("3"))
            {
                GameMaster.GameDifficulty = GameMaster.eDifficulty.Hard;
                break;
            }
            yield return null;
        }
        yield return null;

        // Only 1 to 5 and 9 are accepted; other keys are ignored.
        TM.text = "SelectStage :  1, 2, 3, 4, 5, 9:Debug";
        while (true)
        {
            if (Input.GetKeyDown("1"))
            {
                GameMaster.NowStage = 1;
                break;
            }
            if (Input.GetKeyDown("2"))
            {
                GameMaster.NowStage = 2;
                break;
            }
            if (Input.GetKeyDown("3"))
            {
                GameMaster.NowStage = 3;
                break;
            }
            if (Input.GetKeyDown("4"))
            {
                GameMaster.NowStage = 4;
                break;
            }

            if (Input.GetKeyDown("5"))
            {
                GameMaster.NowStage = 5;
                break;
            }
            if (Input.GetKeyDown("9"))
            {
                GameMaster.NowStage = 9;
                break;
            }
            yield return null;
        }
        GameMaster.GameMode = GameMaster.eGameMode.Performance;
        // StartCoroutine runs Next up to its first yield right away, so async is already set when
        // the next line uses it.
        StartCoroutine(Next());

        async.allowSceneActivation = true; 
    }
    AsyncOperation async;

    IEnumerator Next()
    {
        async = Application.LoadLevelAsync("STGLoadScene");
        // The scene is held back until allowSceneActivation is set true at the end of Thread.
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            // Shows the seconds since startup each frame while loading.
            float Per = Time.realtimeSinceStartup;
            TM.text = Per.ToString();
            yield return 0;
        }

        // 読み込み完了後の処理
        Debug.Log("Loading complete");
        yield return async;
    }
}
