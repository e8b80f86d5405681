/*
 * Moves the player each frame by raw Horizontal and Vertical input times speed, chooses the facing
 * for MovementAnimation, and lowers health through ReduceHealth.
 */
using UnityEngine;


[RequireComponent(typeof(MovementAnimation))]
public class PlayerController : MonoBehaviour {

    public float speed;

    private MovementAnimation anim;

    public float health;

	void Start () 
    {
        
        anim = this.GetComponent<MovementAnimation>();
	}

    void Update()
    {
        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");

        Vector2 pos = transform.position;
        // Diagonal input adds speed on both axes, so the step is about 1.41 times speed.
        pos.x = pos.x + horizontal * speed;
        pos.y = pos.y + vertical * speed;
        transform.position = pos;

        // Vertical input wins, so pressing up and right together gives kBack; any raw value other
        // than exactly -1 or 1 gives kIdle.
        if (vertical == -1)
            anim.newstate = MovementAnimation.direction.kForward;
        else if (vertical == 1)
            anim.newstate = MovementAnimation.direction.kBack;
        else if (horizontal == -1)
            anim.newstate = MovementAnimation.direction.kLeft;
        else if (horizontal == 1)
            anim.newstate = MovementAnimation.direction.kRight;
        else
            anim.newstate = MovementAnimation.direction.kIdle;
    }

    public void ReduceHealth()
    {
        health--;
        // Reaching zero or below only writes a log message here.
        if (health <= 0)
        {
            Debug.Log("WOW! YOU LOSE!");
        }
    }
}
