/*
 * Chases target every frame at speed units per frame and sets the MovementAnimation facing from
 * the larger axis of the offset. A hit by a Bullet-tagged object destroys the bullet and passes
 * this enemy to EnemyMgr.RemoveEnemy, which calls OnDeath to place a copy of drop at the enemy's
 * position before destroying it.
 */
using UnityEngine;

[RequireComponent(typeof(MovementAnimation))]
public class EnemyAI : MonoBehaviour {

    public GameObject target;
    public GameObject drop;
    public float speed;

    private MovementAnimation anim;

    void Start()
    {
        anim = this.GetComponent<MovementAnimation>();
    }

	void Update () 
    {
        Vector2 direction = target.transform.position - transform.position;

        // Returning here when within 0.01 units keeps a near-zero offset from being normalized.
        if (Mathf.Abs(direction.magnitude) < 0.01f)
        {
            return;
        }
        Vector2 pos = transform.position;
        pos = pos + direction.normalized * speed;
        transform.position = pos;

        // Horizontal facing is chosen only when its offset is strictly larger, so an exact
        // diagonal such as (1, 1) takes the vertical branch and faces back.
        if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
        {
            if (direction.x > 0.0f)
            {
                anim.newstate = MovementAnimation.direction.kRight;
            }
            else
            {
                anim.newstate = MovementAnimation.direction.kLeft;
            }
        }
        else
        {
            if (direction.y > 0)
            {
                anim.newstate = MovementAnimation.direction.kBack;
            }
            else
            {
                anim.newstate = MovementAnimation.direction.kForward;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        GameObject other = col.gameObject;
        if (other.tag == "Bullet")
        {
            GameObject.Destroy(other);
            EnemyMgr.Instance.RemoveEnemy(this.gameObject);
        }
    }

    public void OnDeath()
    {
        GameObject pickUp = Instantiate(drop) as GameObject;
        pickUp.transform.position = this.transform.position;
    }
}
