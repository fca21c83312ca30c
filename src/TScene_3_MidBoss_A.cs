/*
 * Drives a two-character confrontation through the Tark1 iterator in microthread, one block per
 * MoveNext. The opening line is colored for Patchouli, while the left character fades in already
 * sent back and with no sprite index set. The next block sends "NextStatus" to ReceiveObject and
 * waits one second. After that the right character fades in and the speakers alternate. The
 * closing block fades both characters and the text, with no sound stop, and waits EndFadeTime
 * before EndScene.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using Mad.Audio;

public class TScene_3_MidBoss_A : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();

        // One MoveNext runs the setup only; the dialogue waits for later calls on microthread.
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

        TextOut("ちょっと、あなた！", eCharaColor.Patchouli);
        // No SetSpriteIndex precedes this fade-in, unlike the other openings, and GoBack follows
        // at once, so the left character starts behind.
        LeftCharacter.FadeInCharactor();
        LeftCharacter.GoBack();
        WaitKey();
        yield return null;

        // Unity's SendMessage calls NextStatus on ReceiveObject's game object components; the
        // one-second WaitTime follows before the next line.
        ReceiveObject.SendMessage("NextStatus");
        WaitTime(1.0f);
        yield return null;

        TextOut("今ちょっと取り込んでいるの\nだからこの中には入らないで？", eCharaColor.Patchouli);
        RightCharacter.SetSpriteIndex(2);
        // The right character fades in on this block. The left was already sent back at the
        // opening, so no GoBack is needed here.
        RightCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        TextOut("あんたはこの館の主？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("お嬢様に何か用？", eCharaColor.Patchouli);
        RightCharacter.SetSpriteIndex(0);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("紅い霧で迷惑しているから、\n止めてもらいたいんだけど", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("悪いけど\nお嬢様には会わせてあげることはできないわ", eCharaColor.Patchouli);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("帰ってもらえないかしら", eCharaColor.Patchouli);
        // Same speaker continues, so only the sprite is re-set.
        RightCharacter.SetSpriteIndex(1);
        WaitKey();
        yield return null;

        TextOut("悪いけど押し通らせてもらうわ\n退いてくれないかしら", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("ああ！もう！\n今妹様のことで忙しいのに！", eCharaColor.Patchouli);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;


        // The closing block has no StopSound, unlike the stage 2 scenes.
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;


        EndScene();
    }
}
