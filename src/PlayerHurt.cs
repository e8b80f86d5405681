using UnityEngine;

public class PlayerHurt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Uses solid collisions, unlike the trigger handlers elsewhere.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Enemy")
        {
            this.GetComponent<PlayerController>().ReduceHealth();
            EnemyMgr.Instance.RemoveEnemy(col.gameObject);
            // Replaces the enemy at once, ignoring the spawn timer.
            EnemyMgr.Instance.SpawnEnemy();
        }
    }
}
