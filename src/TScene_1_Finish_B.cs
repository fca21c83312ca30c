/*
 * Plays a single line after a stage-1 boss is beaten, with both portraits fading in together. It
 * then fades out, stops the "1-Boss" track and ends the scene.
 */
using UnityEngine;
using System.Collections;

public class TScene_1_Finish_B : BaseTalkScene
{
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        microthread = Tark1();
        microthread.MoveNext();
    }

    IEnumerator Tark1()
    {
        WaitTime(0.5f);
        SetChara(0, SIDE.LEFT);
        SetChara(1, SIDE.RIGHT);
        yield return null;

        TextOut("それじゃあこのまま霧の発生源まで\n連れて行ってもらおうか", eCharaColor.Marisa);
        RightCharacter.SetSpriteIndex(4);
        LeftCharacter.SetSpriteIndex(3);
        RightCharacter.FadeInCharactor();
        LeftCharacter.FadeInCharactor();
        // The right character is sent back because the line belongs to the left speaker.
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);

        yield return null;

        AudioManager.StopSound("1-Boss", 0.5f);

        EndScene();
    }

}
