/*
 * Clones person at spawnPoint's position and rotation every spawnTime seconds, first after one
 * interval.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour 
{
	public GameObject person;
	public Transform spawnPoint;
	public float spawnTime = 3f;
	
	void Start () 
	{
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}
	
	void Spawn () 
	{	
		Instantiate (person, spawnPoint.position, spawnPoint.rotation);
	}
}
