/*
 * Keeps the camera at the position it had in Awake and adds the summed offsets of active
 * ShakeOrders on top each frame. It also pauses its iTween components while GameMaster.dt is zero
 * and resumes them once it is not. ShakeCamera queues shake orders, and Update resets the position
 * before reapplying the shake.
 */
using UnityEngine;
using System.Collections.Generic;
public class Camera_Controller : MonoBehaviour
{
    private Vector3 DefaulPosition;
    /// <summary>
    /// Only one non-static order is kept at a time, because ShakeCamera drops all non-static ones
    /// before adding; static orders stack.
    /// </summary>
    private List<ShakeOrder> ShakeList = new List<ShakeOrder>();

    private void Awake()
    {
        DefaulPosition = transform.position;        
    }

    private void Update()
    {
        iTween[] tween = GetComponents<iTween>();
        // Only running tweens get paused, so the else branch resumes paused tweens and leaves
        // stopped ones alone.
        if (GameMaster.dt == 0)
        {
            foreach (var a in tween)
            {
                if (a.isRunning == true)
                {
                    a.isRunning = false;
                    a.isPaused = true;
                }
            }
        }
        else
        {
            foreach (var a in tween)
            {
                if (a.isPaused == true)
                {
                    a.isRunning = true;
                    a.isPaused = false;
                }
            }
        }
        // Resetting first keeps offsets from piling up across frames; while dt is zero the camera
        // stays at its rest position with no shake.
        ResetPosition();
        if (GameMaster.dt != 0f)
        {
            ShakeUpdate();
        }
	}

    private void ShakeUpdate()
    {
        Vector3 mtVec = Vector3.zero;

        // Walking backwards lets RemoveAt drop finished orders without skipping any; a finished
        // order still adds its offset for this frame.
        for (int i = ShakeList.Count - 1; i >= 0; i--)
        {
            mtVec += ShakeList[i].Shake();
            if (ShakeList[i].IsFinish == true)
            {
                ShakeList.RemoveAt(i);
            }
        }
        transform.position = DefaulPosition + mtVec;
    }

    public void ShakeCamera(float x, float y, float time, ShakeOrder.easeType et,bool IsStatic)
    {
        ShakeOrder newOrder = new ShakeOrder(new Vector3(x, y), time, et, IsStatic);
        for (int i = ShakeList.Count - 1; i >= 0; i--)
        {
            if (ShakeList[i].IsStatic == false)
            {
                ShakeList.RemoveAt(i);
            }
        }
        ShakeList.Add(newOrder);
    }

    private void ResetPosition()
    {
        transform.position = DefaulPosition;
    }
}
