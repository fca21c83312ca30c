/*
 * Plays the exchange before a stage-1 boss fight, with CharacterPrefabs[0] on the left and [1] on
 * the right. Each step shows a line coloured for its speaker and sets a portrait sprite index,
 * moving the speaker forward and the listener back. The first step advances on a 0.5 s timer and
 * the rest on key presses. After the last line, both portraits and the text fade out and EndScene
 * runs once EndFadeTime has passed.
 */
using UnityEngine;
using System.Collections;

public class TScene_1_Boss_A : BaseTalkScene
{
    // Use this for initialization
    protected override void Start()
    {
        // Must run first: it creates the text lines and frame that TextOut uses.
        base.Start();

        microthread = Tark1();
        // Runs the first step at once; it stops at the first yield with a 0.5 s timer pending that
        // runs the next step.
        microthread.MoveNext();
    }

    IEnumerator Tark1()
    {
        // Scheduling the timer before SetChara is harmless, since Invoke only fires after this
        // step has yielded.
        WaitTime(0.5f);
        SetChara(0, SIDE.LEFT);
        SetChara(1, SIDE.RIGHT);
        yield return null;

        TextOut("紅い霧が発生してから数日、\nやっと動き出しましたね", eCharaColor.Aya);
        RightCharacter.SetSpriteIndex(0);
        RightCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        TextOut("ちょっと、\n霧の発生について何か知ってそうね？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("もしかして霧を出しているのはあなた？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
        yield return null;

        TextOut("いえいえ、私は人畜無害、\nただの新聞記者です", eCharaColor.Aya);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("これでやっと記事が書けそうですね", eCharaColor.Aya);
        RightCharacter.SetSpriteIndex(1);
        WaitKey();
        yield return null;

        TextOut("この霧について知っていることがあるなら\n詳しく教えてちょうだい", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("そう簡単に掴んだネタを\nペラペラと喋るわけにはいかないですね", eCharaColor.Aya);
        RightCharacter.SetSpriteIndex(3);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("それじゃあ目の前の妖怪は\n退治しなきゃいけないわね", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(4);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        // The timer equals FadeOutText's duration, so the next step's EndScene runs as the fade
        // completes.
        WaitTime(EndFadeTime);

        yield return null;


        EndScene();
    }

}
