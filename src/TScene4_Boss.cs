/*
 * Plays the stage 4 boss conversation in two versions, A and B. In each, Start builds the Tark1
 * iterator, stores it in microthread and runs it once with MoveNext. Tark1 is a series of steps,
 * and each step ends with a WaitTime or WaitKey call followed by yield return null, so one
 * MoveNext runs exactly one step. Partway through, each version calls SendMessage("NextStatus") on
 * ReceiveObject, the GameObject that TalkSceneManager.StartTalkScene passes in, and the right
 * portrait fades in only after that call. Both versions end by swapping the 4-Way sound for
 * 4-Boss, fading out portraits and text, and calling EndScene in a step of its own.
 */
using UnityEngine;
using System.Collections;

public class TScene_4_Boss_A : BaseTalkScene
{
    /// <summary>
    /// The first MoveNext runs Tark1 only up to its first yield, which covers SetChara for both
    /// sides and the 0.5 second wait; base.Start is called before it.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        microthread = Tark1();
        microthread.MoveNext();
    }

    IEnumerator Tark1()
    {
        // SetChara for both sides comes ahead of every LeftCharacter or RightCharacter call in
        // this script.
        SetChara(0,SIDE.LEFT);
        SetChara(1,SIDE.RIGHT);
		WaitTime(0.5f);
		yield return null;
        TextOut("ここまで来るのに苦労したわ",eCharaColor.Reimu);
		LeftCharacter.FadeInCharactor();
        LeftCharacter.SetSpriteIndex(0);
		WaitKey();
		yield return null;
        TextOut("あんたがこの館の主ね", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        WaitKey();
		yield return null;
        // Reimu's opening lines finish before the message goes to ReceiveObject, and the
        // one-second wait separates it from Remilia's first line and her portrait's fade-in.
        ReceiveObject.SendMessage("NextStatus");
        WaitTime(1.0f);
        yield return null;
		TextOut("何か用？", eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(0);
        RightCharacter.FadeInCharactor();
        // From here the speaker's side calls GoFront and the other side GoBack, so the pair flips
        // on each change of speaker and is left out when the same side speaks again.
        LeftCharacter.GoBack();
        WaitKey();
        yield return null;
        TextOut("紅い霧で迷惑しているから\n止めに来たのよ", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;
        TextOut("目的はなんなの？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        WaitKey();
        yield return null;
        TextOut("日光が邪魔だから\n私は暗い所が好きなの", eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;
        TextOut("私は好きじゃないし", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(3);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;
        TextOut("それに、そんなに暗い所が好きなら\nずっと引きこもっていればいいわ", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
        yield return null;
        TextOut("私に退治されるか\n大人しく霧を消すかどっちにする？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        WaitKey();
        yield return null;
        TextOut("外に出ないから\nあんまり戦ったことは無いけど……",eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;
        TextOut("あなた、死にたいの？",eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(3);
        WaitKey();
        yield return null;
		AudioManager.StopSound("4-Way", 1.0f);
        AudioManager.PlaySound("4-Boss", true);
		LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;
        // EndScene sits in its own step after the EndFadeTime wait, so it runs only after the
        // fades were started.
        EndScene();
    }
}
public class TScene_4_Boss_B : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();
        microthread = Tark1();
        microthread.MoveNext();
    }
    
    IEnumerator Tark1()
    {
		// Same start-up as version A, except that the wait is set before SetChara within the first
		// step.
		WaitTime(0.5f);
        SetChara(0,SIDE.LEFT);
        SetChara(1,SIDE.RIGHT);
        yield return null;
        TextOut("ここが館の最深部か？", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;
        TextOut("それにしても凄い妖気だな……", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;
        // Remilia's line appears while only the left portrait has faded in; her sprite is set
        // here, but FadeInCharactor is called only in the step after NextStatus.
        TextOut("待っていたわ", eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(1);
        LeftCharacter.GoBack();
        WaitKey();
        yield return null;
        ReceiveObject.SendMessage("NextStatus");
        WaitTime(1.0f);
        yield return null;
        RightCharacter.FadeInCharactor();
        // This step adds no text, only the right portrait's fade-in and a key wait.
        WaitKey();
        yield return null;
        TextOut("待たしていた記憶は無いんだけど", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(4);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;
        TextOut("そろそろ咲夜が美味しいものを\n持ってくる時間だから", eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(0);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;
        TextOut("あなたがそうなんじゃないの？", eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(1);
        WaitKey();
        yield return null;
        TextOut("私はそんなに美味しそうに見えるのか……", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(4);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;
        TextOut("一口良いかしら", eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(0);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;
        TextOut("私に勝ったらな", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;
        TextOut("ふふふ\n月は今こんなに紅いのにね", eCharaColor.Remilia);
        RightCharacter.SetSpriteIndex(2);
        LeftCharacter.GoBack();
        RightCharacter.GoFront();
        WaitKey();
        yield return null;
        TextOut("楽しい夜になりそうだな", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(1);
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        WaitKey();
        yield return null;
		AudioManager.StopSound("4-Way", 1.0f);
        AudioManager.PlaySound("4-Boss", true);
		LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;
        EndScene();
    }
}
