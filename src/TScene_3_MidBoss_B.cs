/*
 * Steps a two-character dialogue through the Tark1 iterator held in microthread, advancing one
 * block per MoveNext. The left character speaks, fades in, and stays in front for the first line.
 * A text-free block then sends "NextStatus" to ReceiveObject and waits one second. The right
 * character then enters and the two alternate with GoFront/GoBack on every line. The script ends
 * by fading both characters and the text, waiting EndFadeTime, and calling EndScene, with no sound
 * stop.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using Mad.Audio;

public class TScene_3_MidBoss_B : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();

        // Only the first block runs now; later blocks need further MoveNext calls on microthread.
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

        TextOut("奥が少し騒がしいな", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;

        // Unity's SendMessage invokes a NextStatus method on the components of ReceiveObject's
        // game object, and WaitTime(1.0f) holds the next line back by one second.
        ReceiveObject.SendMessage("NextStatus");
        WaitTime(1.0f);
        yield return null;

        TextOut("騒がしいのはあなたよ？", eCharaColor.Patchouli);
        RightCharacter.SetSpriteIndex(2);
        // Fade-in of the right character is paired with GoBack on the left, so the new speaker is
        // the only one in front.
        RightCharacter.FadeInCharactor();
        LeftCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("これでも密行しているんだけどな？", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(4);
        // From here every block switches speaker, so each one sets both GoFront and GoBack.
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("うるさいから出て行ってほしいのだけど", eCharaColor.Patchouli);
        RightCharacter.SetSpriteIndex(0);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("静かにするから見過ごしてほしい", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("泥棒を黙って見過ごすわけ無いでしょ", eCharaColor.Patchouli);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("お客様だぜ", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(2);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;

        TextOut("ああ、イライラする\n今はこんなことしている場合じゃないのに", eCharaColor.Patchouli);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;

        TextOut("カルシウムが足りてないんじゃないか？", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;


        // Closing block: both characters and the text fade together, and EndScene runs only on the
        // step after the EndFadeTime wait.
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;


        EndScene();
    }
}
