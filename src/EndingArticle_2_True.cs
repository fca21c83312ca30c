/*
 * Runs one ending as a coroutine. Two looping tracks start together and are later faded out
 * together over 2.5 seconds. The quad stays transparent for the first three lines and only then
 * fades in and moves, and the ending closes with FinishEnding(true).
 */
using System.Collections;
using UnityEngine;

public class EndingArticle_2_True : BaseEndingArticleManager
{
    protected override IEnumerator MainThread()
    {
        QuadCC.QuadAlpha = 0f;
        AudioManager.PlaySound("TrueEndMarisa", true);
        AudioManager.PlaySound("TrueEndMarisa_Bird", true);

        TextOut("紅い霧が消え、数日 ");
        WaitKeyTime(4f);
        yield return null;

        TextOut("太陽も元気を取り戻し、\n昼間は真夏の日差しが照りつける一方");
        // The two longest narration lines wait 6 seconds instead of 4.
        WaitKeyTime(6f);
        yield return null;

        TextOut("夜は意外にも涼しかった");
        WaitKeyTime(4f);
        yield return null;

        // No yield separates this 3-second fade and 12-second move from the next TextOut, so they
        // begin together with the first dialogue group.
        QuadAlphaTo(1f, 3f);
        QuadMoveTo(new Vector3(0f, -0.64f), 12f);

        ResetArticles();
        TextOut("魔理沙「おいおい、私はボールじゃないぜ」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("フランドール「ボールは友達じゃないの？」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("魔理沙「お前は友達を吹っ飛ばすのか」");
        WaitKeyTime(4f);
        yield return null;

        ResetArticles();
        TextOut("魔理沙はまた紅魔館へ忍び込んでいる所を見つかり\nフランドールの遊び相手をさせられていた");
        WaitKeyTime(6f);
        yield return null;

        ResetArticles();
        TextOut("パチュリー「毎日、妹様の相手をしてくれるなら\nまたその本貸してあげてもいいわよ」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("魔理沙「本一冊じゃ私の命は買えないぜ」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("パチュリー「十冊は貸したまま返ってきてないけど」");
        WaitKeyTime(4f);
        yield return null;

        ResetArticles();
        TextOut("あれから紅魔館は毎日賑わっていた");
        WaitKeyTime(4f);
        yield return null;

        TextOut("真夏の日差しが何かを変えたのだろうか……");
        WaitKeyTime(4f);
        yield return null;

        TextOut("Ending2-A\nクリアーおめでとう！");
        WaitKeyTime(4f);
        yield return null;

        AudioManager.StopSound("TrueEndMarisa", 2.5f);
        AudioManager.StopSound("TrueEndMarisa_Bird", 2.5f);

        FinishEnding(true);
    }
}
