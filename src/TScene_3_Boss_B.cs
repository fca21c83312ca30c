/*
 * Steps through a two-character dialogue with the Tark1 iterator stored in microthread, one block
 * per MoveNext. The left character speaks and fades in first. The next block sends "NextStatus" to
 * ReceiveObject and waits one second. The right character then fades in and the speakers alternate
 * with GoFront/GoBack. The "3-Way" sound is stopped on the last dialogue line. The closing block
 * then fades out both characters and the text and waits EndFadeTime before EndScene.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using Mad.Audio;

public class TScene_3_Boss_B : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();

        // Advancing once runs only the setup block; the remaining blocks depend on later MoveNext
        // calls.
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

        TextOut("本がいっぱい……\n何冊かもらっていこうかな", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(2);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        // A text-free block: Unity's SendMessage invokes NextStatus on the receiving game object's
        // components, then a one-second wait follows before the next speaker enters.
        ReceiveObject.SendMessage("NextStatus");
        WaitTime(1.0f);
        yield return null;

        TextOut("あなた……泥棒？", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(1);
        // Right character enters here with sprite 1 while the left one steps back.
        RightCharacter.FadeInCharactor();
        LeftCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("借りて行くだけだから\n泥棒じゃないぜ", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("返す気は無いけどな", eCharaColor.Marisa);
        // Same speaker twice in a row, so only the sprite index changes.
        LeftCharacter.SetSpriteIndex(2);
        WaitKey();
        yield return null;

        TextOut("泥棒は食べてもいい\nって聞いているけど", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("人間は食べちゃだめだぜ", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(4);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("そう、あなた人間なのね", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(0);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("今ちょうど退屈していたの。\n私と遊んでくれる？", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;

        TextOut("遊んであげたらこの本貰ってもいいか？", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("それじゃあ鬼ごっこね", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("あなたが鬼、私を捕まえられたらその本あげる",eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(2);
        // Stopped while the final line is on screen, before the WaitKey, rather than in the
        // fade-out block.
        AudioManager.StopSound("3-Way", 1.0f);
        WaitKey();
        yield return null;

        // Closing block: fades only, since the sound is already stopped above.
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;


        EndScene();
    }
}
