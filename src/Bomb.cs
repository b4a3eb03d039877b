/*
 * On its first collision the bomb spawns bombBz at its own position and then destroys itself.
 * Gangster-tagged objects within 5 units are damaged, lose their NavMeshAgent and are given a
 * Rigidbody that is pushed away and upward, while Medical-tagged objects within 5 units only
 * receive ApplyDamage.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	public GameObject bombBz;

	private bool bDestroyed = false;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter (Collision collision) {
		// Destroy takes effect at the end of the frame, so this flag stops further collisions from
		// exploding again meanwhile.
		if (!bDestroyed) {
			Instantiate(bombBz, transform.position, Quaternion.identity);
			bDestroyed = true;

			GameObject[] gangsters = GameObject.FindGameObjectsWithTag("Gangsters");
			GameObject[] medicals = GameObject.FindGameObjectsWithTag("Medical");

			foreach (GameObject gangster in gangsters) {
				float dist = Vector3.Distance (gangster.transform.position, transform.position);
				if (dist <= 5.0f) {
					Vector3 dir = Vector3.Normalize (gangster.transform.position - transform.position);
					// The upward component equals the larger horizontal magnitude, so the push
					// lifts as strongly as it throws sideways.
					if (Mathf.Abs (dir.z) > Mathf.Abs (dir.x)) {
						dir.y = Mathf.Abs (dir.z);
					} else {
						dir.y = Mathf.Abs (dir.x);
					}
					gangster.SendMessage ("ApplyDamage", false);
					Destroy (gangster.GetComponent ("NavMeshAgent"));

					Rigidbody r = gangster.AddComponent ("Rigidbody") as Rigidbody;
					r.mass = 10;

					// The force falls with distance: at 2 units it is dir*4000, and at 5 units it
					// is dir*2500.
					gangster.rigidbody.AddForce (dir * 5000 * (10-dist) * 0.1f);
				}
			}
		
			foreach (GameObject medical in medicals) {
				float dist = Vector3.Distance (medical.transform.position, transform.position);
				if (dist <= 5.0f) {
					medical.SendMessage ("ApplyDamage");
				}
			}
			
			DestroyObject(gameObject);
		}
	}
}
