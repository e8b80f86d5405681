using UnityEngine;

public class Background : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Any bullet entering this trigger is destroyed, whatever its remaining lifetime.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D col)
    {
        GameObject otherObject = col.gameObject;
        if (otherObject.tag == "Bullet")
            GameObject.Destroy(otherObject);
    }
}
