/*
 * Plays two short lines from the left character alone, one block per MoveNext, then fades it and
 * the text out and ends the scene. The right slot is set by SetChara but never used.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using Mad.Audio;

public class TScene_3_Finish_B : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();

        microthread = Tark1();
        microthread.MoveNext();
    }

    private IEnumerator Tark1()
    {
        //ここから
        WaitTime(0.5f);
        SetChara(0, BaseTalkScene.SIDE.LEFT);
        SetChara(1, BaseTalkScene.SIDE.RIGHT);
        yield return null;

        TextOut("捕まえられなかったけど", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        TextOut("本はもらっていこう", eCharaColor.Reimu);
        // Same speaker again, so only the sprite index changes; no GoFront or GoBack is needed
        // with one character on screen.
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
        yield return null;

        LeftCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;


        EndScene();
    }
}
