/*
 * Compares a sprite's horizontal position across AutoTurnExec calls and asks FaceTo for front,
 * left or right facing. FaceTo does nothing in this class, so a turn takes effect only through an
 * override.
 */
using UnityEngine;

public class EnemySpriteController : MonoBehaviour {
    public enum eSide
    {
        FRONT,
        LEFT,
        RIGHT
    }
    /// <summary>
    /// 自動回転するか
    /// </summary>
    public bool AutoTurn = true;

    protected SpriteRenderer SRer;
    protected eSide FaceStatus;
    private Vector2 BeforePosition;

    public SpriteRenderer SpriteRer
    {
        get
        {
            return SRer;
        }
    }

    protected virtual void Awake()
    {
        SRer = GetComponent<SpriteRenderer>();
    }

    protected virtual void Start()
    {
        // Seeding BeforePosition here makes the first AutoTurnExec compare against the starting
        // position; z is dropped in the Vector2.
        BeforePosition = transform.position;
    }

    public virtual void FaceTo(eSide side)
    {
        
    }

    protected virtual void AutoTurnExec()
    {
        // Exact equality picks FRONT, while x moving from 1.0 to 1.2 picks RIGHT; FaceTo is called
        // only when FaceStatus differs.
        if (BeforePosition.x == transform.position.x)
        {
            if (FaceStatus != eSide.FRONT)
            {
                FaceTo(eSide.FRONT);
            }
        }
        else if(BeforePosition.x < transform.position.x)
        {
            if (FaceStatus != eSide.RIGHT)
            {
                FaceTo(eSide.RIGHT);
            }
        }
        else
        {
            if (FaceStatus != eSide.LEFT)
            {
                FaceTo(eSide.LEFT);
            }
        }

        BeforePosition = transform.position;
    }
}
