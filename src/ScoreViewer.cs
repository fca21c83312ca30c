/*
 * Runs the score browsing screen: a 2×3 grid of ScoreEnumerator columns, one per character and
 * difficulty, with labels and arrows for each axis. Focus shows the title and the first column and
 * fades in the labels and arrows, then after 0.33 seconds lets Update take input. Up and down step
 * through difficulties with wraparound, left and right switch between the two characters, and each
 * move hides the old column, shows the new one and shakes the arrow for that direction. The cancel
 * key runs OutFocus, which fades everything out and hands focus back to the main menu.
 */
using MadLevelManager;
using UnityEngine;
using System.Collections;
using TMPro;
public class ScoreViewer : MonoBehaviour 
{

[SerializeField]
TitleManager titleManager;

    [SerializeField]
    GUISelections MainMenuReceiver;
    int CharacterID = 0;
    int DifficultyID = 0;

    bool IsFocusing = false;

    [SerializeField]
    GameObject enumeratorPrefab;
    ScoreEnumerator[,] EnumeratorMatrix;

    [SerializeField]
    ScoreNameController[] Names;
    [SerializeField]
    ScoreNameController[] Difficults;

    [SerializeField]
    ScoreArrowController[] NameArrows;
    [SerializeField]
    ScoreArrowController[] DiffArrows;


    void Awake()
    {
        // The first index is the character (2) and the second is the difficulty (3);
        // loadingInformation reads ScoreMatrix in the same order.
        EnumeratorMatrix = new ScoreEnumerator[2, 3];
        for (int i = 0; i < EnumeratorMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < EnumeratorMatrix.GetLength(1); j++)
            {
                EnumeratorMatrix[i, j] = (Instantiate(enumeratorPrefab, new Vector3(0f, 0.6f, 0f), Quaternion.identity) as GameObject).GetComponent<ScoreEnumerator>();
                EnumeratorMatrix[i, j].gameObject.transform.parent = transform;
                EnumeratorMatrix[i, j].loadingInformation(i, j);
            }
        }
        
        
    }
	void Start () 
    {
        for (int i = 0; i < EnumeratorMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < EnumeratorMatrix.GetLength(1); j++)
            {
                // Reloading in Start fills the columns again after every object's Awake has run.
                EnumeratorMatrix[i, j].loadingInformation(i, j);
            }
        }
	}
    public SceneTitleManager STMgr;
	void Update () 
    {
        if (IsFocusing)
        {
            // Only one input is handled per frame, and cancel takes priority over movement.
            if (InputManager.KeyInputDown.Key3)
            {
                AudioManager.PlaySound("Cancel", false);
                OutFocus();
            }
            else if (InputManager.KeyInputDown.UP)
            {
                AudioManager.PlaySound("Move", false);
                verticalMove(-1);
            }
            else if (InputManager.KeyInputDown.DOWN)
            {
                AudioManager.PlaySound("Move", false);
                verticalMove(1);
            }
            else if (InputManager.KeyInputDown.LEFT)
            {
                AudioManager.PlaySound("Move", false);
                horizontalMove(-1);
            }
            else if (InputManager.KeyInputDown.RIGHT)
            {
                AudioManager.PlaySound("Move", false);
                horizontalMove(1);
            }


        }
        
	}

	void verticalMove(int val)
	{
		EnumeratorMatrix[CharacterID, DifficultyID].Hide ();
		Difficults[DifficultyID].OutSelect ();
        // Wraps the index into 0..2: from 0, up gives -1 and then 2; from 2, down gives 3 and then
        // 0.
        DifficultyID += val;
        if (DifficultyID < 0)
        {
            DifficultyID += 3;
        }
        if(DifficultyID > 2)
        {
            DifficultyID -= 3;
        }
        Difficults[DifficultyID].Select();

        EnumeratorMatrix[CharacterID, DifficultyID].Show();

        if (val == -1)
        {
            DiffArrows[0].Select();
        }
        else
        {
            DiffArrows[1].Select();
        }
        print("Dif" + DifficultyID.ToString());
	}
    void horizontalMove(int val)
	{
		EnumeratorMatrix[CharacterID, DifficultyID].Hide ();
		Names[CharacterID].OutSelect ();
        // With only two characters, left and right both toggle; val only chooses which arrow
        // shakes.
        CharacterID = (CharacterID + 1) % 2;
        Names[CharacterID].Select();

        EnumeratorMatrix[CharacterID, DifficultyID].Show();

        if (val == -1)
        {
            NameArrows[0].Select();
        }
        else
        {
            NameArrows[1].Select();
        }
        print("Chara" + CharacterID.ToString());
	}

	public void Focus()
	{
        STMgr.Show();
		CharacterID = 0;
		DifficultyID = 0;
		EnumeratorMatrix [CharacterID, DifficultyID].Show ();
		// Input stays blocked until FocusThread's wait ends, just after the 0.3-second fades.
		StartCoroutine ("FocusThread");
	}
	IEnumerator FocusThread()
	{
        Names[0].Focus();
        Difficults[0].Focus();

        foreach (ScoreArrowController SAC in NameArrows)
        {
            SAC.Focus();
        }
        foreach (ScoreArrowController SAC in DiffArrows)
        {
            SAC.Focus();
        }
        yield return new WaitForSeconds(0.33f);
        IsFocusing = true;
	}
	public void OutFocus()
	{
        foreach (ScoreNameController SNC in Names)
        {
            SNC.OutFocus();
        }
        foreach (ScoreNameController SNC in Difficults)
        {
            SNC.OutFocus();
        }
        foreach (ScoreArrowController SAC in NameArrows)
        {
            SAC.OutFocus();
        }
        foreach (ScoreArrowController SAC in DiffArrows)
        {
            SAC.OutFocus();
        }
        STMgr.Hide();
		// Hides whichever column is shown now; CharacterID and DifficultyID are only reset on the
		// next Focus.
		EnumeratorMatrix [CharacterID, DifficultyID].Hide ();
        MainMenuReceiver.Focus(false);
        titleManager.GettingBright();
        // Cleared here so that Update stops taking input once the screen is left.
        IsFocusing = false;
	}
}
