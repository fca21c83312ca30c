/*
 * Runs one ending as a coroutine. The quad fades in over 3 seconds and moves over 12 seconds while
 * a looping track plays; nineteen lines each get a 4-second WaitKeyTime, and the track fades over
 * 2.5 seconds before FinishEnding(true).
 */
using System.Collections;
using UnityEngine;

public class EndingArticle_1_True : BaseEndingArticleManager
{
    protected override IEnumerator MainThread()
    {
        QuadCC.QuadAlpha = 0f;
        QuadAlphaTo(1f, 3f);
        AudioManager.PlaySound("TrueEndReimu", true);

        // No yield separates the fade and move from the first TextOut, so all three are issued in
        // the same step.
        QuadMoveTo(new Vector3(-0.5f, -0.53f), 12f);
        TextOut("暑い夏の昼");
        WaitKeyTime(4f);
        // Each TextOut and wait is followed by yield return null, which hands control back to
        // whatever iterates MainThread before the next line is issued.
        yield return null;

        TextOut("紅い霧はすっかり消えてなくなり、 ");
        WaitKeyTime(4f);
        yield return null;

        TextOut("真夏の日差しが照りつけていた ");
        WaitKeyTime(4f);
        yield return null;

        // The ResetArticles calls split the nineteen lines into groups of 3, 4, 2, 3, 4 and 3.
        ResetArticles();
        TextOut("霊夢「ここの霧もすっかり消えてなくなったわね」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("霊夢「いい景色だわ」 ");
        WaitKeyTime(4f);
        yield return null;

        TextOut("レミリア「あら、こんな所でどうしたの？お仕事は？」 ");
        WaitKeyTime(4f);
        yield return null;

        TextOut("霊夢「こんな暑い日に参拝者なんてうちには来ないわよ」 ");
        WaitKeyTime(4f);
        yield return null;

        ResetArticles();
        TextOut("霊夢「それより、\nあんたってこんな時間に外に出ても大丈夫なの？」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("レミリア「日傘があれば問題ないわ」");
        WaitKeyTime(4f);
        yield return null;

        ResetArticles();
        TextOut("霊夢「日傘で済むならなんであんなことしてたのよ」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("レミリア「日傘を差すのが面倒なのよ」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("霊夢「もうこれからは私に面倒かけないでね」");
        WaitKeyTime(4f);
        yield return null;

        ResetArticles();
        TextOut("レミリア「これからは毎日神社にでも行こうかしら」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("霊夢「他の参拝者に迷惑になるわよ」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("レミリア「あなたのところは参拝者なんて来ないんでしょ」");
        WaitKeyTime(4f);
        yield return null;

        TextOut("霊夢「……」");
        WaitKeyTime(4f);
        yield return null;

        ResetArticles();
        TextOut("真夏の日差しの中、平和な会話が続いていた");
        WaitKeyTime(4f);
        yield return null;

        TextOut("今年も幻想郷はいつもどおり暑い夏を迎えたらしい……");
        WaitKeyTime(4f);
        yield return null;

        TextOut("Ending1-A\nクリアーおめでとう！");
        WaitKeyTime(4f);
        yield return null;

        AudioManager.StopSound("TrueEndReimu", 2.5f);
        FinishEnding(true);
    }
}
