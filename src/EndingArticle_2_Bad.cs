/*
 * Runs one ending as a coroutine. The quad fades in over 3 seconds and moves over 4 seconds under
 * a looping sound; five lines follow with 4-second WaitKeyTime pacing, and the sound fades over
 * 2.5 seconds before FinishEnding(false).
 */
using System.Collections;
using UnityEngine;

public class EndingArticle_2_Bad : BaseEndingArticleManager
{
    protected override IEnumerator MainThread()
    {
        QuadCC.QuadAlpha = 0f;
        QuadAlphaTo(1f, 3f);
        AudioManager.PlaySound("BadEnd", true);

        QuadMoveTo(new Vector3(0f, -0.05f), 4f);
        TextOut("あれから何日経っただろうか");
        WaitKeyTime(4f);
        yield return null;

        TextOut("全く消える気配のない紅い霧");
        WaitKeyTime(4f);
        yield return null;

        ResetArticles();
        TextOut("魔理沙「まだ何かあるのか……？」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("彼女は再び紅魔館へ飛び立つことを決めた");
        WaitKeyTime(4f);
        yield return null;

        TextOut("Ending2-B\nノーコンティニューでクリアを目指そう！");
        WaitKeyTime(4f);
        yield return null;

        AudioManager.StopSound("BadEnd", 2.5f);

        FinishEnding(false);
    }
}
