/*
 * Plays the stage 5 boss conversation in two versions, A and B, built the same way as the stage 4
 * scenes: Start stores the Tark1 iterator in microthread and runs its first step, and each later
 * MoveNext advances to the next yield return null. In both versions the opponent's first line
 * appears before her portrait fades in, and NextStatus is sent to ReceiveObject followed by a
 * one-second wait. In contrast to stage 4, the 5-Way sound is stopped one line before the end, and
 * 5-Boss starts only after the last key wait, together with the fades.
 */
using UnityEngine;
using System.Collections;

public class TScene_5_Boss_A : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();
        microthread = Tark1();
        microthread.MoveNext();
    }
    
	IEnumerator Tark1()
    {
        // SetChara is called before WaitTime here, which is the reverse order of version B.
        SetChara(0,SIDE.LEFT);
        SetChara(1,SIDE.RIGHT);
		WaitTime(0.5f);
		yield return null;
        TextOut("随分と攻撃が激しいわね", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        WaitKey();
		yield return null;
        TextOut("まだ誰か居るのか？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
		yield return null;
        // The left side steps back for the right speaker's first line while the right portrait has
        // not yet faded in.
        LeftCharacter.GoBack();
        TextOut("貴方・・・", eCharaColor.Sakuya);
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;
        // In this version the right portrait's fade-in starts in the same step as NextStatus, so
        // both come before the one-second wait.
        RightCharacter.FadeInCharactor();
        ReceiveObject.SendMessage("NextStatus");
        WaitTime(1.0f);
        yield return null;
        // This step has no text or portrait change, only a WaitKey, so one more key wait separates
        // the NextStatus pause from the next line.
        WaitKey();
		yield return null;
        // From here, in each step the speaking side's GoFront and the other side's GoBack come
        // before TextOut. The pair is skipped when the same side speaks twice in a row, as in the
        // next two steps.
        LeftCharacter.GoFront();
        RightCharacter.GoBack();
        TextOut("メイド？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(0);
        WaitKey();
		yield return null;
		LeftCharacter.GoBack();
		RightCharacter.GoFront();
        TextOut("私が少し離れている間に\n館の中が荒れていたけど", eCharaColor.Sakuya);
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
		yield return null;
        TextOut("犯人はあなたね", eCharaColor.Sakuya);
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
		yield return null;
		LeftCharacter.GoFront();
		RightCharacter.GoBack();
        TextOut("どこかで道草でも食っていたの？\n随分と遅いお帰りのようだけど", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        WaitKey();
		yield return null;
		LeftCharacter.GoBack();
		RightCharacter.GoFront();
        TextOut("少しお茶の葉を摘んでいたのよ\n人間に合いそうなのを", eCharaColor.Sakuya);
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
		yield return null;
		LeftCharacter.GoFront();
		RightCharacter.GoBack();
        TextOut("かなりの悪趣味ね", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
		yield return null;
		LeftCharacter.GoBack();
		RightCharacter.GoFront();
        TextOut("人間の方は今から摘むところよ", eCharaColor.Sakuya);
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
		yield return null;
		LeftCharacter.GoFront();
		RightCharacter.GoBack();
        TextOut("主人が倒されているっていうのに\nまだやるの？", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
		yield return null;
        TextOut("軽く一捻りしてあげる", eCharaColor.Reimu);
        LeftCharacter.SetSpriteIndex(1);
        WaitKey();
		yield return null;
        // The 5-Way sound stops one step before the final line. The 5-Boss sound is played only
        // after that line's key wait.
        AudioManager.StopSound("5-Way", 1.0f);
		LeftCharacter.GoBack();
		RightCharacter.GoFront();
        TextOut("あなたはここから生きて帰さないわ", eCharaColor.Sakuya);
        RightCharacter.SetSpriteIndex(1);
        WaitKey();
		yield return null;
        AudioManager.PlaySound("5-Boss", true);
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;
        EndScene();
    }
}
public class TScene_5_Boss_B : BaseTalkScene
{
    protected override void Start()
    {
        base.Start();
        microthread = Tark1();
        microthread.MoveNext();
    }
    
    IEnumerator Tark1()
    {
		// Same start-up as version A, except that the wait is set before SetChara.
		WaitTime(0.5f);
        SetChara(0,SIDE.LEFT);
        SetChara(1,SIDE.RIGHT);
        yield return null;
        TextOut("ここまで来れば後は上に登るだけだな", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(0);
        LeftCharacter.FadeInCharactor();
        WaitKey();
        yield return null;
        // As in version A, the left side steps back before the right speaker's first line. Here,
        // though, NextStatus and the one-second wait come first, and the fade-in follows in the
        // next step together with a key wait.
        LeftCharacter.GoBack();
        TextOut("少し空けている間に泥棒が入っていたのね", eCharaColor.Sakuya);
        RightCharacter.SetSpriteIndex(0);
        WaitKey();
        yield return null;
        ReceiveObject.SendMessage("NextStatus");
        WaitTime(1.0f);
        yield return null;
        RightCharacter.FadeInCharactor();
        WaitKey();
        yield return null;
        RightCharacter.GoBack();
        LeftCharacter.GoFront();
        TextOut("私は見ての通り客人だぜ？", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
        yield return null;
        TextOut("今から帰るところだから外まで送ってくれ", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(1);
        WaitKey();
        yield return null;
        RightCharacter.GoFront();
        LeftCharacter.GoBack();
        // In this version the right side's sprite index is set before its TextOut, the reverse of
        // the order used for the left side's lines.
        RightCharacter.SetSpriteIndex(1);
        TextOut("じゃあこの本は？", eCharaColor.Sakuya);
        WaitKey();
		yield return null;
        RightCharacter.GoBack();
        LeftCharacter.GoFront();
        TextOut("（いつの間に！？）", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(5);
        WaitKey();
		yield return null;
        TextOut("そいつは貰ったんだよ\n鬼ごっこで勝ったから", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(1);
        WaitKey();
		yield return null;
        RightCharacter.GoFront();
        LeftCharacter.GoBack();
        RightCharacter.SetSpriteIndex(0);
        TextOut("それじゃあ返してもらうわね\n今、捕まえたから？", eCharaColor.Sakuya);
        WaitKey();
		yield return null;
        // The same speaker continues, so there is no GoFront/GoBack swap, and the sprite index is
        // set again to 0, the value from the previous step.
        RightCharacter.SetSpriteIndex(0);
        TextOut("それより貴方、\n自分が何をしているか分かっているの？", eCharaColor.Sakuya);
        WaitKey();
		yield return null;
        RightCharacter.GoBack();
        LeftCharacter.GoFront();
        TextOut("お前のご主人なら私の魔法で成仏したぜ？", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
		yield return null;
        RightCharacter.GoFront();
        LeftCharacter.GoBack();
        RightCharacter.SetSpriteIndex(0);
        TextOut("そう、本当にお嬢様を倒したつもりなの？", eCharaColor.Sakuya);
        WaitKey();
		yield return null;
        RightCharacter.GoBack();
        LeftCharacter.GoFront();
        TextOut("ああ、私の圧勝だったな", eCharaColor.Marisa);
        LeftCharacter.SetSpriteIndex(3);
        WaitKey();
		yield return null;
        RightCharacter.GoFront();
        LeftCharacter.GoBack();
        RightCharacter.SetSpriteIndex(0);
        TextOut("どちらにせよ、\n貴方は生きてここから出られない", eCharaColor.Sakuya);
        WaitKey();
		yield return null;
        // This is stopped before the final line, and 5-Boss is played one step later, after the
        // last key wait.
        AudioManager.StopSound("5-Way", 1.0f);
        RightCharacter.SetSpriteIndex(1);
        TextOut("私は貴方の１秒を\n永遠に引き伸ばすこともできるのだから", eCharaColor.Sakuya);
        WaitKey();
		yield return null;
        AudioManager.PlaySound("5-Boss", true);
        LeftCharacter.FadeOutCharactor();
        RightCharacter.FadeOutCharactor();
        FadeOutText();
        WaitTime(EndFadeTime);
        yield return null;
        EndScene();
    }
}
