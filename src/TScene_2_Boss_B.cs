/*
 * Runs a scripted exchange between two characters, one block per MoveNext on the inherited
 * microthread field. The blocks take the same steps in the same order: TextOut, a sprite index,
 * front/back changes, WaitKey, yield. Unlike the right character, the left one speaks first and
 * fades in alone. The right character fades in on the second line, which also pushes the left
 * back. The final block stops the "2-Way" sound, fades both characters and the text, and waits
 * EndFadeTime before EndScene.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using Mad.Audio;

public class TScene_2_Boss_B : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();

        // The single MoveNext runs setup through the first yield only; the dialogue advances on
        // later MoveNext calls.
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

        TextOut("ここは……？", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        TextOut("道にでも迷ったのか？", eCharaColor.Meirin);
        RightCharacter.SetSpriteIndex(0);
        // Fade-in of the second speaker comes together with GoBack on the first, so only one
        // character is in front.
        RightCharacter.FadeInCharactor();
        LeftCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("いや、運良くここで合っているぜ", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(2);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("門を開けてくれないか\n開けてくれないなら上から飛んでいくけど", eCharaColor.Marisa);
        // The same speaker continues, so only the sprite changes and the front/back positions stay
        // as set one block earlier.
        LeftCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;

        TextOut("外悪いけどここを通すわけにはいかないわ", eCharaColor.Meirin);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("私はただのお客様だぜ", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(1);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("だから通してあげられない", eCharaColor.Meirin);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("それに今は帰ったほうが貴方のためよ？", eCharaColor.Meirin);
        RightCharacter.SetSpriteIndex(2);
        WaitKey();
        yield return null;


        // Closing step: sound stop and fades start together, and WaitTime(EndFadeTime) separates
        // them from EndScene.
        AudioManager.StopSound("2-Way", 0.5f);
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;


        EndScene();
    }
}
