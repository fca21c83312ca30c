/*
 * A pooled familiar with no appearing effect: collision stays off and any unique action starts at
 * once.
 */
using UnityEngine;

public class VoidEnemy_Familiar : FamiliarEnemy {
	
	public override void startEnemy(){
		base.startEnemy ();
		SSV.CollideEnabled = false;
		if( m_CUniqueAction != null ){
			m_CUniqueAction.Start();
		}
	}
}
