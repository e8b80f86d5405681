/*
 * Holds a requested facing in newstate, which other scripts set, and each Update copies it into
 * curstate and fires the matching Animator trigger only when the value changed. A trigger
 * therefore fires once per change, not every frame.
 */
using UnityEngine;

public class MovementAnimation : MonoBehaviour {

    public enum direction
    {
        kBack,
        kForward,
        kLeft,
        kRight,
        kIdle
    };
    public direction newstate = direction.kIdle;
    private direction curstate = direction.kIdle;

    public direction CurState {
        // The setter discards the value, so assigning CurState has no effect; only Update changes
        // curstate.
        set
        {
            return;
        }
        get
        {
            return curstate;
        }
    }
    private Animator anim;

	void Start () 
    {
        // Expects an Animator on the same object; Update calls it as soon as newstate differs from
        // kIdle.
        anim = this.GetComponent<Animator>();
	}

	void Update () 
    {
        if (curstate != newstate)
        {
            curstate = newstate;
            switch(curstate)
            {
                case direction.kBack:
                    anim.SetTrigger("GoBack");
                    break;
                case direction.kForward:
                    anim.SetTrigger("GoForward");
                    break;
                case direction.kLeft:
                    anim.SetTrigger("GoLeft");
                    break;
                case direction.kRight:
                    anim.SetTrigger("GoRight");
                    break;
                case direction.kIdle:
                    anim.SetTrigger("Idle");
                    break;
            }
        }     
	}
}
