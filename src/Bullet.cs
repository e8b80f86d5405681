/*
 * Moves a projectile by a fixed velocity set through SetVelocity, and destroys it once lifetime
 * drops below zero.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    void Start()
    {

    }

    Vector2 velocity;

    public float lifetime;

	void Update () {

        lifetime -= Time.deltaTime;
        if (lifetime < 0)
        {
            GameObject.Destroy(this.gameObject);
        }
        Vector2 pos = transform.position;
        // Velocity is in units per frame, not per second, because it is not scaled by
        // Time.deltaTime.
        pos += velocity;
        transform.position = pos;
	}

    public void SetVelocity(Vector2 vel)
    {
        velocity = vel;
    }
}
