/*
 * Shows a single line from the left character only, then fades that character and the text out,
 * waits EndFadeTime, and calls EndScene on the next step. SetChara still fills the right slot, but
 * the right character is not faded in here.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using Mad.Audio;

public class TScene_3_Finish_A : BaseTalkScene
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

        TextOut("さてと、ちょっと道草を食い過ぎたかな", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        // Only the left character was faded in, so only it is faded out.
        LeftCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;


        EndScene();
    }
}
