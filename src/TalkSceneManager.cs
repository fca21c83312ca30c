/*
 * Creates talk scenes from prefabs and turns player fire off while one runs. StartTalkScene
 * converts a public eTalkScene value into an index into TalkSceneAry, choosing the A or B variant
 * from GameMaster.playerUnitID. It then instantiates that prefab and hands its BaseTalkScene the
 * GameObject that the scene scripts send NextStatus to. EndTalkScene turns fire back on. Both
 * methods are static and work through the stored instance, so a TalkSceneManager must have run
 * Awake first.
 */
using UnityEngine;

public class TalkSceneManager : MonoBehaviour 
{
	/// <summary>
	/// This array is indexed by the int value of eIndexTalkScene, so the entries must follow that
	/// enum's order: 18 entries cover every value, with TEST at 13.
	/// </summary>
	[SerializeField] GameObject[] TalkSceneAry;
	
	#region Unlock
	
	/// <summary>
	/// Set by the last instance to run Awake. It stays null until then, and StartTalkScene does
	/// nothing while it is null.
	/// </summary>
	private static TalkSceneManager Ins = null;
	void Awake()
	{
        Ins = this;
	}
	
	#endregion
	
	
	private enum eIndexTalkScene
	{
        STAGE1_BOSS_A,
        STAGE1_BOSS_B,

        STAGE2_BOSS_A,
        STAGE2_BOSS_B,

        STAGE3_MIDBOSS_A,
        STAGE3_MIDBOSS_B,

        STAGE3_BOSS_A,
        STAGE3_BOSS_B,

        STAGE4_BOSS_A,
        STAGE4_BOSS_B,

        STAGE5_BOSS_A,
        STAGE5_BOSS_B,
        STAGE5_TRUEBOSS,

        TEST,

        STAGE1_FINISH_A,
        STAGE1_FINISH_B,

        STAGE3_FINISH_A,
        STAGE3_FINISH_B,
	}
    public enum eTalkScene
    {
        STAGE1_BOSS,

        STAGE1_FINISH,

        STAGE2_BOSS,
        STAGE3_MIDBOSS,
        STAGE3_BOSS,

        STAGE3_FINISH,

        STAGE4_BOSS,
        STAGE5_BOSS,
        STAGE5_TRUEBOSS,

        TEST,
    }
	
	/// <summary>
	/// Returns the enum position of the chosen variant. For example, STAGE4_BOSS with playerUnitID
	/// Reimu gives STAGE4_BOSS_A, which is 8, and with Marisa gives STAGE4_BOSS_B, which is 9. Any
	/// other player ID, and eTalkScene.TEST, which has no case, keep the TEST default of 13.
	/// </summary>
	private static int NameToIndex(eTalkScene e)
	{
		eIndexTalkScene ret = eIndexTalkScene.TEST;
		
        switch(e)
		{
			case eTalkScene.STAGE1_BOSS:
				if( GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu )
				{
					ret = eIndexTalkScene.STAGE1_BOSS_A;
				}
				else if( GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa )
				{
					ret = eIndexTalkScene.STAGE1_BOSS_B;
				}
			break;
            case eTalkScene.STAGE1_FINISH:
                if (GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu)
                {
                    ret = eIndexTalkScene.STAGE1_FINISH_A;
                }
                else if (GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa)
                {
                    ret = eIndexTalkScene.STAGE1_FINISH_B;
                }
            break;
			case eTalkScene.STAGE2_BOSS:
				if( GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu )
				{
					ret = eIndexTalkScene.STAGE2_BOSS_A;
				}
				else if( GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa )
				{
					ret = eIndexTalkScene.STAGE2_BOSS_B;
				}
			break;
			case eTalkScene.STAGE3_MIDBOSS:
				if( GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu )
				{
					ret = eIndexTalkScene.STAGE3_MIDBOSS_A;
				}
				else if( GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa )
				{
					ret = eIndexTalkScene.STAGE3_MIDBOSS_B;
				}
			break;
			case eTalkScene.STAGE3_BOSS:
				if( GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu )
				{
					ret = eIndexTalkScene.STAGE3_BOSS_A;
				}
				else if( GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa )
				{
					ret = eIndexTalkScene.STAGE3_BOSS_B;
				}
			break;
            case eTalkScene.STAGE3_FINISH:
                if (GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu)
                {
                    ret = eIndexTalkScene.STAGE3_FINISH_A;
                }
                else if (GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa)
                {
                    ret = eIndexTalkScene.STAGE3_FINISH_B;
                }
            break;
			case eTalkScene.STAGE4_BOSS:
				if( GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu )
				{
					ret = eIndexTalkScene.STAGE4_BOSS_A;
				}
				else if( GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa )
				{
					ret = eIndexTalkScene.STAGE4_BOSS_B;
				}
			break;
			case eTalkScene.STAGE5_BOSS:
				if( GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu )
				{
					ret = eIndexTalkScene.STAGE5_BOSS_A;
				}
				else if( GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa )
				{
					ret = eIndexTalkScene.STAGE5_BOSS_B;
				}
			break;
			// This is the only scene with no choice per player.
			case eTalkScene.STAGE5_TRUEBOSS:
				ret = eIndexTalkScene.STAGE5_TRUEBOSS;
			break;
		}
		return (int)ret;
	}
	
	public static void StartTalkScene(eTalkScene index,GameObject Obj,bool AutoSpread = true)
	{
	    if(Ins)
		{
			// The index depends on playerUnitID at the moment of the call. The prefab root needs a
			// BaseTalkScene, because the GetComponent result is used without a null check.
			GameObject NewObj = Instantiate( Ins.TalkSceneAry[ NameToIndex(index) ] )as GameObject;
			BaseTalkScene b = NewObj.GetComponent<BaseTalkScene>();
			b.ReceiveObject = Obj;
			b.AutoSpread = AutoSpread;
			// Player fire stays off until EndTalkScene is called.
			STGManager.PlayerFireEnabled = false;
		}
	}
	
	public static void EndTalkScene()
	{
		STGManager.PlayerFireEnabled = true;
	}
}
