/*
 * Keeps a population of animals around this spawner. At start it registers every existing Target
 * and spawns the configured starting counts. While the game is playing, it spawns one random
 * prefab after each random delay, but only while fewer than maxAnimals are tracked. FleeFromShot
 * makes tracked animals near a shot flee.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalSpawner : MonoBehaviour {

    public static AnimalSpawner _instance;
	
	public float radius;
	
	public int maxAnimals;
	public Vector2 spawnTimes;
	/// <summary>
	/// This starts at 0, so the first spawn comes on the first playing frame.
	/// </summary>
	float spawnTime;
	
	public GameObject[] animals;
	/// <summary>
	/// spawnAtStart[i] is how many of animals[i] to spawn in Start.
	/// </summary>
	public int[] spawnAtStart;
	
	List<Transform> currentAnimals;
	
	float timer;
	
	public float shotFleeDistance;
	
	/// <summary>
	/// The lookup only runs while _instance is null, because Awake assigns it directly. The spawner
	/// it finds is kept across scene loads.
	/// </summary>
	public static AnimalSpawner instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<AnimalSpawner>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

	void Awake () {
        _instance = this;	
	}

	void Start(){
		currentAnimals = new List<Transform>();
		Target[] targets = FindObjectsOfType(typeof(Target)) as Target[];
		foreach(Target t in targets){
			currentAnimals.Add(t.transform);
		}
		
		for(int i = 0; i < spawnAtStart.Length; i++){
			for(int j = 0; j < spawnAtStart[i]; j++){
				SpawnAnimal(animals[i]);
			}
		}
	}

	void Update () {
		if(GameManager.instance != null && GameManager.instance.playing){
			timer += Time.deltaTime;
			if(timer >= spawnTime){
				// Destroyed animals compare equal to null, so pruning them before counting frees
				// their slots.
				currentAnimals.RemoveAll(item => item == null);
				
				
				// The timer is not reset while the list is full, so a new animal spawns on the
				// first frame a slot frees.
				if(currentAnimals.Count < maxAnimals){
					SpawnAnimal(animals[Random.Range(0, animals.Length)]);
					timer = 0;
					// spawnTimes.x and spawnTimes.y are the minimum and maximum delay in seconds.
					spawnTime = Random.Range(spawnTimes.x, spawnTimes.y);
				}
			}			
		}	
	}
	
	void SpawnAnimal(GameObject g){
		// Flattening y puts each animal inside a disc of the given radius at the spawner's height.
		Vector3 pos = transform.position + Random.insideUnitSphere * radius;
		pos.y = transform.position.y;
	
		GameObject obj = Instantiate(g, pos, Quaternion.identity);
		currentAnimals.Add(obj.transform);
	}
	
	public Vector3 GetRandomPosition(){
		Vector3 pos = transform.position + Random.insideUnitSphere * radius;
		pos.y = transform.position.y;
		return pos;
	}
	
	
	public void FleeFromShot(Vector3 pos){
		foreach(Transform t in currentAnimals){
			if(t != null){
				if(Vector3.Distance(t.position, pos) < shotFleeDistance){
					// Every tracked animal is expected to carry a Target component.
					t.gameObject.GetComponent<Target>().Flee(pos);
				}	
			}
		}
	}
}
