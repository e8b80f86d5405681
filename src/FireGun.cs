/*
 * Fires one bullet per press of the FireGun axis while ammo remains, and collects Ammo pickups on
 * trigger contact. The fired flag is set by a shot and cleared only once the axis reads zero or
 * below, so holding the button fires once. The bullet's offset, velocity and rotation come from
 * the current MovementAnimation facing.
 */
using UnityEngine;

[RequireComponent(typeof(MovementAnimation))]
public class FireGun : MonoBehaviour {

    public GameObject bullet;
    public int ammo;

    private bool fired = false;

    private MovementAnimation.direction dir;

    private MovementAnimation anim;
    void Start()
    {
        anim = this.GetComponent<MovementAnimation>();
    }

	void Update () 
    {
        if (Input.GetAxisRaw("FireGun") > 0 && !fired && ammo > 0)
        {
            dir = anim.CurState;
            fired = true;
            ammo--;
            GameObject newBullet = Instantiate(bullet) as GameObject;

            Vector2 pos = transform.position;
            Vector2 velocity = new Vector2();
            float rotation = 0.0f;
            if (dir == MovementAnimation.direction.kBack)
            {
                pos.y += 0.3f;
                velocity.y = 0.05f;
                rotation = 90.0f;
            }
            else if (dir == MovementAnimation.direction.kLeft)
            {
                pos.x -= 0.2f;
                velocity.x = -0.05f;
            }
            else if (dir == MovementAnimation.direction.kRight)
            {
                pos.x += 0.2f;
                velocity.x = 0.05f;
            }
            else
            {
                pos.y -= 0.3f;
                velocity.y = -0.05f;
                rotation = 90.0f;
            }
            newBullet.transform.position = pos;
            newBullet.GetComponent<Bullet>().SetVelocity(velocity);
            // Vertical shots are rotated 90 degrees about the back axis; horizontal shots keep
            // rotation 0, the identity.
            newBullet.transform.rotation = Quaternion.AngleAxis(rotation, Vector3.back);
        }
        else if(Input.GetAxisRaw("FireGun") <= 0.0f)
        {
            fired = false;
        }
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        GameObject other = col.gameObject;
        if (other.tag == "Ammo")
        {
            other.GetComponent<Ammo>().GiveBullets(this);
            GameObject.Destroy(other);
        }
    }
}
