/*
 * Plays a variant of the stage-1 pre-boss exchange on the same pattern, with CharacterPrefabs[0]
 * on the left and [1] on the right. One 0.5 s timer starts the first line, key presses step
 * through the rest, and the closing fade lasts EndFadeTime before EndScene.
 */
using UnityEngine;
using System.Collections;

public class TScene_1_Boss_B : BaseTalkScene
{
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        microthread = Tark1();
        // Runs the first step immediately, placing both characters and scheduling the timer that
        // shows the first line.
        microthread.MoveNext();
    }

    IEnumerator Tark1()
    {
        WaitTime(0.5f);
        SetChara(0, SIDE.LEFT);
        SetChara(1, SIDE.RIGHT);
        yield return null;

        TextOut("ちょっと、\nさっきからずっとついてきてますよね", eCharaColor.Aya);
        // The right character fades in alone for the opening line; the left one appears only on
        // the next step.
        RightCharacter.SetSpriteIndex(2);
        RightCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        TextOut("あ、バレてた", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("ちょっと道に迷ったからついてきただけだ\n気にしなでくれ", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
        yield return null;

        TextOut("あなたも記者ですか", eCharaColor.Aya);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("いや、ただの宅配業者だ", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("本当に宅配業者ならいいのですが", eCharaColor.Aya);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("万が一にでも他の記者に\n特ダネを取られるのは良くないですね", eCharaColor.Aya);
        RightCharacter.SetSpriteIndex(3);
        WaitKey();
        yield return null;

        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        // Waits exactly the fade time, so EndScene runs once portraits and text are gone.
        WaitTime(EndFadeTime);

        yield return null;


        EndScene();
    }

}
