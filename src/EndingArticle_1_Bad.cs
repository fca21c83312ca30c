/*
 * Runs one ending as a coroutine. The quad fades in over 3 seconds and moves while a looping sound
 * plays, five lines of text follow, each with its own wait, and the sound fades over 2.5 seconds
 * before FinishEnding(false).
 */
using System.Collections;
using UnityEngine;

public class EndingArticle_1_Bad : BaseEndingArticleManager
{
    protected override IEnumerator MainThread()
    {
        QuadCC.QuadAlpha = 0f;
        QuadAlphaTo(1f, 3f);
        AudioManager.PlaySound("BadEnd", true);

        QuadMoveTo(new Vector3(1.5f, -0.23f), 3f);
        TextOut("異変を解決したはず");
        WaitKeyTime(4f);
        yield return null;

        TextOut("なのに、いつまでたっても消えない紅い霧");
        WaitKeyTime(4f);
        yield return null;

        TextOut("霊夢「異変は解決したはずなのに・・・\nおかしいわね」");
        WaitKeyTime(4f);
        yield return null;

        QuadMoveTo(new Vector3(-2f, -0.23f), 8f);
        ResetArticles();
        TextOut("そして、\n彼女は再び紅魔館へ飛び立つことを決めた");
        // The last two lines use WaitTime rather than WaitKeyTime.
        WaitTime(2f);
        yield return null;

        TextOut("Ending1-B\nノーコンティニューでクリアを目指そう！");
        WaitTime(4f);
        yield return null;

        AudioManager.StopSound("BadEnd", 2.5f);

        FinishEnding(false);
    }
}
