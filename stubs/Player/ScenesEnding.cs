// Placeholder scenes after stage play: the four endings, the staff roll and name entry with the score
// table. Art is blank; the inspector values named "placeholder" are not the game's own.
using System;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>An ending: its EndingArticle_* with the line prefab, the moving quad and the black mask.</summary>
		static void Ending<T>(params string[] music) where T : BaseEndingArticleManager
		{
			Sounds(music);
			var line = Host.Prefab("EndingText");
			line.AddComponent<TMPro.TextMeshPro>();
			line.AddComponent<EndingArticleChild>();
			var quad = Obj("Quad");
			quad.AddComponent<MeshRenderer>();
			var ending = Obj("EndingManager").AddComponent<T>();
			Set(ending, "MeshTextPrefab", line);
			Set(ending, "QuadCC", quad.AddComponent<QuadColorController>());
			Set(ending, "BlackMaskSRer", Mask(0f));
		}

		static void StaffRoll()
		{
			Sounds(new[] { "StaffRoll" });
			var roll = Obj("StaffRollManager").AddComponent<StaffRollManager>();
			// StaffTextObject stays empty: no credit line is of the NAME type.
			foreach (var field in new[] { "TermTextObject", "StaffTextObjectJP", "CircleLogoPrefab" })
			{
				var text = Host.Prefab(field);
				text.AddComponent<TMPro.TextMeshPro>();
				text.AddComponent<StaffTextController>();
				Set(roll, field, text);
			}
			Set(roll, "ForeGroundBlackMaskSRer", Mask(1f));
			roll.MoveCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f)); // placeholder: linear
		}

		/// <summary>The grid's rows (inspector data): `score` is written as ASCII, so capitals and digits,
		/// plus the cells the code acts on: "□" space, "←" delete, "完" finish. Rows are equally long.</summary>
		static readonly string[] NameGrid = { "ABCDEFGHIJKLM", "NOPQRSTUVWXYZ", "0123456789□←完" };

		static void NameEntry()
		{
			Sounds(new string[0], "Move", "Side", "Cancel", "Enter", "DontAppear");
			var entry = Obj("NameEntryManager").AddComponent<NameEntryManager>();
			entry.ForeGroundBlackMaskSRer = Mask(1f);
			foreach (var field in new[] { "ScoreTMP", "ContinueWarningTMP", "ExtraWarningTMP", "InputNameTMP", "RankTMP", "PlayerTMP", "SpritTMP", "OutOfRankTMP" })
				Set(entry, field, Text(field));

			var table = Obj("ScoreEnumerator");
			Set(table.AddComponent<ScoreEnumerator>(), "ScoreTextPrefab", ScoreRow());
			Set(entry, "scoreEnumerator", table.GetComponent<ScoreEnumerator>());

			var cell = Host.Prefab("Cell");
			cell.AddComponent<TMPro.TextMeshPro>();
			cell.AddComponent<Select03>();
			var view = Host.Prefab("NameView");
			view.AddComponent<TMPro.TextMeshPro>();
			var grid = Obj("NameSelector");
			var selector = grid.AddComponent<NameSelector>();
			Type rowType = typeof(NameSelector).GetNestedType("parentary", BindingFlags.NonPublic);
			var rows = Array.CreateInstance(rowType, NameGrid.Length);
			for (int i = 0; i < NameGrid.Length; i++)
			{
				object r = Activator.CreateInstance(rowType, true);
				string[] cells = new string[NameGrid[i].Length];
				for (int j = 0; j < cells.Length; j++) cells[j] = NameGrid[i][j].ToString();
				Set(r, "text", cells);
				rows.SetValue(r, i);
			}
			Set(selector, "arys", rows);
			selector.NEMgr = entry;
			selector.select = cell;
			selector.view = view;
			selector.margin = new Vector2(0.5f, 0.5f);          // placeholders: cell spacing,
			selector.waittime = 0.4f;                           // first repeat after 0.4 s,
			selector.loopwaittime = 0.1f;                       // then every 0.1 s
			Set(entry, "nameSelector", selector);
		}

		/// <summary>A full-screen black mask at the given starting alpha.</summary>
		static SpriteRenderer Mask(float alpha)
		{
			var mask = Obj("BlackMask").AddComponent<SpriteRenderer>();
			mask.color = new Color(0f, 0f, 0f, alpha);
			return mask;
		}
	}
}
