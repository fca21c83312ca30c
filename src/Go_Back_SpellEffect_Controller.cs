/*
 * Loops the spell effect's animation and lets callers set one alpha on every child warning-text
 * renderer.
 */
using UnityEngine;

public class Go_Back_SpellEffect_Controller : MonoBehaviour
{
	[SerializeField]
	private WarningStringRendererController[] WarningRendererController;
	public float alpha = 0.5f;

	private void Awake ()
	{
		// Replaces any serialized array with the child components found at wake-up.
		WarningRendererController = GetComponentsInChildren<WarningStringRendererController>();
	}

	private void Start ()
	{
		animation["GoSpellEffectAnimation"].wrapMode = WrapMode.Loop;
	}

	public void SetAlpha( float a )
	{
		alpha = a;
		foreach ( WarningStringRendererController ws in WarningRendererController )
		{
			ws.SetMeshAlpha(a);
		}
	}
}
