/*
 * Plays a fixed two-character conversation as an iterator, one step per MoveNext. Start builds
 * Tark1 and advances it once. Each later block prints one line with TextOut, sets the speaker's
 * sprite and front/back positions, calls WaitKey, then yields. The closing block stops the "2-Way"
 * sound, fades out both characters and the text, and waits EndFadeTime. EndScene runs on the step
 * after that.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using Mad.Audio;

public class TScene_2_Boss_A : BaseTalkScene
{
    /// <summary>
    /// base.Start runs first, so anything the base class prepares exists before the first iterator
    /// step uses SetChara.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        // The iterator is kept in the inherited microthread field. This one MoveNext runs only up
        // to the first yield; every later block runs only when MoveNext is called on microthread
        // again.
        microthread = Tark1();
        microthread.MoveNext();
    }

    private IEnumerator Tark1()
    {
        //ここから
        WaitTime(0.5f);
        // Slot 0 goes on the left and slot 1 on the right; the dialogue below addresses them only
        // through LeftCharacter and RightCharacter.
        SetChara(0, BaseTalkScene.SIDE.LEFT);
        SetChara(1, BaseTalkScene.SIDE.RIGHT);
        yield return null;

        TextOut("何か御用ですか？", eCharaColor.Meirin);
        RightCharacter.SetSpriteIndex(0);
        // Only the right character is faded in on the opening line; the left one first appears on
        // the next block.
        RightCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        TextOut("ここの中に用があるの。\n入れてくれない？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        // Pattern for each change of speaker: the speaker gets GoFront (or fades in) and the
        // listener gets GoBack.
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("今は誰も中に入れるなと言われているので\n入れてあげることはできませんね", eCharaColor.Meirin);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("それじゃあここの主を\nここまで連れてきてちょうだい", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("外に連れ出すなとも言われてますね", eCharaColor.Meirin);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;
        
        TextOut("どれだけ引きこもっていたいのよ……", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(5);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("悪いけど通らせてもらうわ", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        WaitKey();
        yield return null;

        TextOut("悪いけどお引き取り願うわ", eCharaColor.Meirin);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;


        // The sound is stopped in the closing block, after the last key press, together with both
        // fade-outs.
        AudioManager.StopSound("2-Way", 0.5f);
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;


        EndScene();
    }
}
