/*
 * Pickup that destroys itself once lifetime drops below zero; GiveBullets adds bulletAmt to the
 * given FireGun's ammo.
 */
using UnityEngine;

public class Ammo : MonoBehaviour {

    public float lifetime;
    public int bulletAmt;

	void Start () {
	
	}
	
	void Update () {
	    lifetime -= Time.deltaTime;
        if (lifetime < 0)
            GameObject.Destroy(this.gameObject);
	}

    public void GiveBullets(FireGun player)
    {
        player.ammo += bulletAmt;
    }
}
