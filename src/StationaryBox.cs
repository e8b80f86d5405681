using UnityEngine;

public class StationaryBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Vector2 pos = transform.position;
        pos.x -= 0.05f;
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider entering turns the sprite solid green permanently.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 1, 0);
    }
}
