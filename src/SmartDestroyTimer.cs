/*
 * Destroys its object through SmartDestroy DestroyTime seconds after Start.
 */
using UnityEngine;

public class SmartDestroyTimer : SmartBehaviour 
{

    public float DestroyTime;

	void Start () {
        Invoke("Dead", DestroyTime);
	}

    void Dead()
    {
        SmartDestroy(gameObject);
    }

}
