/*
 * Runs a longer two-character dialogue step by step through the Tark1 iterator held in
 * microthread. After the left character's opening line, a "NextStatus" message goes to
 * ReceiveObject and a one-second WaitTime follows. Only then does the right character fade in.
 * From there the blocks alternate speakers with GoFront/GoBack. The "3-Way" sound is stopped
 * partway through, during Reimu's acceptance line, not in the closing block. The closing block
 * only fades out the characters and text before EndScene.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using Mad.Audio;

public class TScene_3_Boss_A : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();

        // Only the setup block runs here; each following block waits for another MoveNext on
        // microthread.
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

        TextOut("少し騒がしいわね", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        // Unity's SendMessage calls a method named NextStatus on the components of ReceiveObject's
        // game object. This is the only step in the script that reaches outside the talk scene.
        ReceiveObject.SendMessage("NextStatus");
        // A block with WaitTime and no text, so the message gets one second before the right
        // character appears.
        WaitTime(1.0f);
        yield return null;

        TextOut("あなた……人間？", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(0);
        // The right character enters on the block after the message, and the left character is
        // sent back at the same time.
        RightCharacter.FadeInCharactor();
        LeftCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("そうよ。人間だけど", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("あんたはここで何をしていたの？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;

        TextOut("外へ遊びに行こうとしたら\n雨を降らされた", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(0);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("だからここで遊んでいたの", eCharaColor.Frandle);
        // Consecutive lines by the same speaker re-set index 0 but leave front/back positions
        // untouched.
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;

        TextOut("でも、雨はもう上がったから\n外へ遊びに行く", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;

        TextOut("ここの問題児なのね", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(5);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("悪いけど今は外に出してあげられないわ\n危ないから", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
        yield return null;

        TextOut("それじゃあ代わりにあなたが遊んでくれるの？", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("……いいわ\n代わりに私が遊んであげる", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        // The sound stop sits inside this dialogue block, so it starts as this line is shown,
        // before WaitKey, not at scene end.
        AudioManager.StopSound("3-Way", 1.0f);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("何して遊ぶ？\nご希望に添えるかわからないけどね", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;

        TextOut("鬼ごっこ", eCharaColor.Frandle);
        RightCharacter.SetSpriteIndex(0);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("分かった。それじゃあ私が鬼ね", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("私に捕まったらあなたの負け", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        WaitKey();
        yield return null;
        
        // No StopSound in the closing block, because the "3-Way" sound was already stopped at the
        // acceptance line.
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;


        EndScene();
    }
}
