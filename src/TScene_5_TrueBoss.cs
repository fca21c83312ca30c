/*
 * Shows one line with two color values, eCharaColor.Frandle and eCharaColor.Remilia, for 1.5
 * seconds without portraits, then fades the text, waits EndFadeTime and calls EndScene.
 */
using UnityEngine;
using System.Collections;

public class TScene_5_TrueBoss : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();
        microthread = Tark1();
        microthread.MoveNext();
    }

    IEnumerator Tark1()
    {
		WaitTime(0.5f);
		yield return null;
        TextOut("                見つけた。次は私が鬼ね\n             紅い夜はまだ明けていないわ", eCharaColor.Frandle, eCharaColor.Remilia);
        WaitTime(1.5f);
        yield return null;
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;
        EndScene();
    }
}
