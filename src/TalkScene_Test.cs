/*
 * Runs a short sample conversation between the Reimu and Sakuya colors. It uses the same Tark1 and
 * microthread step pattern as the stage scenes, but sends no NextStatus and makes no sound change.
 */
using UnityEngine;
using System.Collections;

public class TalkScene_Test : BaseTalkScene
{
    private Color ReimuColor;
    private Color SakuyaColor;

    /// <summary>
    /// Declared without override, unlike the stage scenes, and it calls base.Start, while Update
    /// calls base.Update. The first MoveNext runs only the 0.5 second wait step.
    /// </summary>
    void Start()
    {
        ReimuColor = Color.white;
        SakuyaColor = Color.white;
        base.Start();
        microthread = Tark1();
        microthread.MoveNext();
    }

    void Update()
    {
        base.Update();
    }

    IEnumerator Tark1()
    {
    	WaitTime(0.5f);
        yield return null;
        TextOut("そこのメイド" , eCharaColor.Reimu);
        SetChara(0,SIDE.LEFT);
        SetChara(1,SIDE.RIGHT);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;
        LeftCharacter.GoBack();
        RightCharacter.FadeInCharactor();
        TextOut("随分とせっかちね\n何か用?", eCharaColor.Sakuya);
        WaitKey();
        yield return null;
        RightCharacter.GoBack();
        LeftCharacter.GoFront();
        TextOut("まだ本番じゃないけどあんたを退治させてもらうわ", eCharaColor.Reimu);
        WaitKey();
        yield return null;
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        TextOut("まだ本番じゃないから退治されてあげる", eCharaColor.Sakuya);
        WaitKey();
        yield return null;
        // Both sides go to the front for a line that passes two colors, one for each speaker.
        RightCharacter.GoFront();
        LeftCharacter.GoFront();
        TextOut("いくぞ！\nいくぞ！", eCharaColor.Reimu,eCharaColor.Sakuya);
        WaitKey();
        yield return null;
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        TextOut("(さっさと終わらせましょう)", eCharaColor.Sakuya);
        WaitKey();
        yield return null;
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;
        EndScene();
    }
}
