// The talk scenes of MainSTG: the TalkSceneManager with its 18 talk prefabs in eIndexTalkScene's order,
// each holding its BaseTalkScene subclass, the text line and frame prefabs and the two portraits (left:
// the player, right: who they meet). Portrait positions are placeholders; sprites are blank.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static void TalkScenes()
		{
			var manager = Obj("TalkSceneManager");
			Sounds(new[] { "4-Boss", "5-Boss" }).transform.parent = manager.transform;   // the music the talk scenes start
			var text = Host.Prefab("TalkText");
			text.AddComponent<TMPro.TextMeshPro>();
			var frame = Host.Prefab("TalkFrame");
			frame.AddComponent<SpriteRenderer>();
			var portraits = new[] {
				Portrait("LeftCharacter", new Vector3(-3f, -0.5f, 0f), new Vector3(-3.5f, -0.8f, 0f), new Vector3(-5f, -0.5f, 0f)),
				Portrait("RightCharacter", new Vector3(3f, -0.5f, 0f), new Vector3(3.5f, -0.8f, 0f), new Vector3(5f, -0.5f, 0f)),
			};
			GameObject Talk<T>() where T : BaseTalkScene
			{
				var talk = Host.Prefab(typeof(T).Name);
				var scene = talk.AddComponent<T>();
				Set(scene, "MeshTextPrefab", text);
				Set(scene, "TextFramePrefab", frame);
				Set(scene, "CharacterPrefabs", typeof(T) == typeof(TScene_5_TrueBoss) ? new GameObject[0] : portraits);   // text only
				return talk;
			}
			Set(manager.AddComponent<TalkSceneManager>(), "TalkSceneAry", new[] {
				Talk<TScene_1_Boss_A>(), Talk<TScene_1_Boss_B>(),
				Talk<TScene_2_Boss_A>(), Talk<TScene_2_Boss_B>(),
				Talk<TScene_3_MidBoss_A>(), Talk<TScene_3_MidBoss_B>(),
				Talk<TScene_3_Boss_A>(), Talk<TScene_3_Boss_B>(),
				Talk<TScene_4_Boss_A>(), Talk<TScene_4_Boss_B>(),
				Talk<TScene_5_Boss_A>(), Talk<TScene_5_Boss_B>(),
				Talk<TScene_5_TrueBoss>(),
				Talk<TalkScene_Test>(),
				Talk<TScene_1_Finish_A>(), Talk<TScene_1_Finish_B>(),
				Talk<TScene_3_Finish_A>(), Talk<TScene_3_Finish_B>(),
			});
		}

		/// <summary>A portrait: six blank expressions (the scenes use indices 0..5) and where it stands in
		/// front, steps back to and fades out to (placeholders).</summary>
		static GameObject Portrait(string name, Vector3 front, Vector3 back, Vector3 fade)
		{
			var chara = Host.Prefab(name);
			chara.AddComponent<SpriteRenderer>();
			var tsc = chara.AddComponent<TalkSpriteController>();
			Set(tsc, "Sprites", Blank<Sprite>(6));
			Set(tsc, "FrontPosition", front);
			Set(tsc, "BackPosition", back);
			Set(tsc, "FadePosition", fade);
			return chara;
		}
	}
}
