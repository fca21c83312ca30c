/*
 * Plays a two-line exchange after a stage-1 boss is beaten, then fades out and stops the "1-Boss"
 * track before ending the scene.
 */
using UnityEngine;
using System.Collections;

public class TScene_1_Finish_A : BaseTalkScene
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

        TextOut("うぅ", eCharaColor.Aya);
        RightCharacter.SetSpriteIndex(4);
        RightCharacter.FadeInCharactor();
        LeftCharacter.FadeInCharactor();
        // Both portraits fade in together, with the left one held back while the right one speaks.
        LeftCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("これで喋る気になった？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(2);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);

        yield return null;

        // Runs after the fade, just before EndScene returns control to ReceiveObject.
        AudioManager.StopSound("1-Boss", 0.5f);

        EndScene();
    }

}
