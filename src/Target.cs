using UnityEngine;

public class Target : MonoBehaviour {

	public float speed = 5;

	Vector3 fleeTo;
	bool fleeing;

	// Runs away from pos along the ground, shotFleeDistance farther than it stands.
	public void Flee(Vector3 pos){
		Vector3 away = transform.position - pos;
		away.y = 0;
		fleeTo = transform.position + away.normalized * AnimalSpawner.instance.shotFleeDistance;
		fleeing = true;
	}

	void Update(){
		if(fleeing){
			transform.position = Vector3.MoveTowards(transform.position, fleeTo, speed * Time.deltaTime);
			fleeing = Vector3.Distance(transform.position, fleeTo) > 0;
		}
	}
}
