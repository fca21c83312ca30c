/*
 * Animates an enemy sprite that turns between facing front and facing sideways. AnimeStatus runs
 * from -4 to 4: 0 is front, 4 and -4 are sides, and the values between are turn frames; LateUpdate
 * picks the sprite from it and from AnimeFrame, which a looping coroutine advances every AnimeSpan
 * seconds. FaceTo stops all coroutines and starts a turn coroutine that steps the status one unit
 * per span toward the target, then restarts the frame loop from 0.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using CharacterController = CustomCharacterController;
using MyInterface;

public class FailySpriteController : EnemySpriteController
{
    /// <summary>
    /// Positive values are drawn rotated 180 degrees about Y, negative ones unrotated.
    /// </summary>
    int AnimeStatus;
    int AnimeFrame;

    [SerializeField]
    Sprite[] FrontSprites;
    [SerializeField]
    Sprite[] SideSprites;
    [SerializeField]
    Sprite[] TransSprites;
    [SerializeField]
    float AnimeSpan=0.1f;



    protected override void Awake()
    {
        base.Awake();
    }

	protected override void Start()
	{
		base.Start();
        StartCoroutine("AnimeUpdateThread");
	}

    void LateUpdate()
    {
		if(AutoTurn)
		{
			AutoTurnExec();
		}


        // Front and side loops wrap AnimeFrame with modulo; turn frames ignore it and use
        // TransSprites 0 to 2 for both signs, so that array needs at least three entries and the
        // mirroring comes only from rotation.
        switch(AnimeStatus)
        {
        case 0:
            SRer.sprite = FrontSprites[AnimeFrame % FrontSprites.Length];
            break;
        case 4: case-4:
            SRer.sprite = SideSprites[AnimeFrame % SideSprites.Length];
            break;
        case 1:
            SRer.sprite = TransSprites[0];
            break;
        case 2:
            SRer.sprite = TransSprites[1];
            break;
        case 3:
            SRer.sprite = TransSprites[2];
            break;
        case -1:
            SRer.sprite = TransSprites[0];
            break;
        case -2:
            SRer.sprite = TransSprites[1];
            break;
        case -3:
            SRer.sprite = TransSprites[2];
            break;
        }
    }

    public override void FaceTo(eSide side)
    {
        // This also stops the frame loop, which restarts only when the turn finishes; an
        // interrupted turn leaves AnimeStatus midway and the next turn steps on from there.
        StopAllCoroutines();
        if(side==eSide.FRONT)
        {
            FaceStatus = side;
            StartCoroutine("ChangeFrontThread");
        }
        else
        {
            FaceStatus = side;
            StartCoroutine("ChangeSideThread",side);
        }
    }



    IEnumerator AnimeUpdateThread()
    {
        while(true)
        {
            yield return new WaitForSeconds(AnimeSpan);
            AnimeFrame++;
        }
    }
    IEnumerator ChangeFrontThread()
    {
        // Example from 4: status goes 3, 2 and 1 with a wait after each, then reaches 0 and breaks
        // with no wait, so the turn takes three spans.
        while(AnimeStatus!=0)
        {
            if(AnimeStatus>0)
                AnimeStatus--;
            else
                AnimeStatus++;

                
            if(AnimeStatus==0)
                break;

            yield return new WaitForSeconds(AnimeSpan);
        }

        transform.localRotation = Quaternion.Euler(new Vector3(0,0,0) );
 
        StopCoroutine("AnimeUpdateThread");
        AnimeFrame = 0;
        StartCoroutine("AnimeUpdateThread");
    }
    IEnumerator ChangeSideThread(eSide side)
    {
        switch(side)
        {
        case eSide.RIGHT:
            while(AnimeStatus!=4)
            {
                AnimeStatus++;
                if(AnimeStatus>0)
                    transform.localRotation = Quaternion.Euler(new Vector3(0,180,0) );

                if(AnimeStatus==4)
                    break;

                yield return new WaitForSeconds(AnimeSpan);
            }
            break;
        case eSide.LEFT:
            while(AnimeStatus!=-4)
            {
                AnimeStatus--;
                // Turning left from a positive status keeps the 180 rotation until the status
                // drops below 0.
                if(AnimeStatus<0)
                    transform.localRotation = Quaternion.Euler(new Vector3(0,0,0) );

                if(AnimeStatus==-4)
                    break;

                yield return new WaitForSeconds(AnimeSpan);
            }
            break;
        }

        // Restarts the frame loop at 0 so the new side animation begins on its first sprite.
        StopCoroutine("AnimeUpdateThread");
        AnimeFrame = 0;
        StartCoroutine("AnimeUpdateThread");
    }

 
}
