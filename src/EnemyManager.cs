/*
 * Maps each e_Character value to a prefab held by one scene instance, reached through a static
 * lookup. Awake stores that instance in Ins, so lookups return null until an instance has woken,
 * and a later Awake replaces the earlier instance.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
    public enum e_Character
    {
        BIG_RED,
        BIG_BLUE,
        BIG_PURPLE,
        MAID_RED,
        MAID_BLUE,
        MAID_YELLOW,
        NORMAL_RED,
        NORMAL_BLUE,
        NORMAL_GREEN,
        NO_CHARACTER
    }

    private static EnemyManager Ins;
    [SerializeField]
    private GameObject[] BigFailyCharacterPrefabs;
    [SerializeField]
    private GameObject[] MaidFailyCharacterPrefabs;
    [SerializeField]
    private GameObject[] NormalFailyCharacterPrefabs;

    private void Awake()
    {
        Ins = this;
    }

    /// <summary>
    /// Each array must hold at least three prefabs ordered red, blue, then the third colour. For
    /// example, MAID_BLUE returns MaidFailyCharacterPrefabs[1], and a shorter array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static GameObject GetCharacterPrefab(e_Character chara)
    {
        // Unity's bool conversion makes a destroyed instance test false here as well.
        if (Ins)
        {
            switch(chara)
            {
                case e_Character.BIG_RED:
                    return Ins.BigFailyCharacterPrefabs[0];
                case e_Character.BIG_BLUE:
                    return Ins.BigFailyCharacterPrefabs[1];
                case e_Character.BIG_PURPLE:
                    return Ins.BigFailyCharacterPrefabs[2];
                    
                case e_Character.MAID_RED:
                    return Ins.MaidFailyCharacterPrefabs[0];
                case e_Character.MAID_BLUE:
                    return Ins.MaidFailyCharacterPrefabs[1];
                case e_Character.MAID_YELLOW:
                    return Ins.MaidFailyCharacterPrefabs[2];
                    
                case e_Character.NORMAL_RED:
                    return Ins.NormalFailyCharacterPrefabs[0];
                case e_Character.NORMAL_BLUE:
                    return Ins.NormalFailyCharacterPrefabs[1];
                case e_Character.NORMAL_GREEN:
                    return Ins.NormalFailyCharacterPrefabs[2];
                    

                // NO_CHARACTER and any value outside the enum reach this branch and return null.
                default:
                    break;
            }
        }
        return null;
    }
}
