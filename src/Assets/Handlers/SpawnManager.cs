/*
 * Builds batches of enemy and non-enemy clones and activates them one at a time. Start applies the
 * saved difficulty, hides the templates and fills the first pool. FixedUpdate then activates one
 * pooled clone every timeDelay seconds, and once poolSize have been shown it rolls a fresh pool.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {
	public GameObject spawnPoints;
	public GameObject[] normalEnemies;
	public GameObject[] heavyEnemies;
	public GameObject[] notEnemies;
	public GameObject[] pool;
	public float[] spawnXrange;
	public int difficulty = 1;
	public int[] percentage;
    public float timeDelay;
	public int poolSize;
	public Vector3 spawnRotation;
	
	void Start () 
	{
		SceneSpecs();
		if(!spawnPoints)
		{
			spawnPoints = GameObject.FindGameObjectWithTag("Spawn Point");
		}

		// Templates are hidden so only clones enter play. Clones of inactive objects are inactive
		// too, so each one waits for FixedUpdate to switch it on.
		setActiver(normalEnemies, false);
		setActiver(heavyEnemies, false);
		setActiver(notEnemies, false);

		timer = Time.time + timeDelay;

		rePool ();
	}

	void SceneSpecs()
	{
		// Only saved difficulties 1 to 4 change anything. Any other value leaves timeDelay,
		// poolSize and percentage as set in the inspector.
		int dif = PlayerPrefs.GetInt ("Difficulty", 1);
		if(dif == 1)
		{
			timeDelay = 3;
			poolSize = 10;
			percentage [1] = 98;
		}
		if(dif == 2)
		{
			timeDelay = 3;
			poolSize = 20;
			percentage [1] = 95;
		}
		if(dif == 3)
		{
			timeDelay = 2;
			poolSize = 20;
			percentage [1] = 90;
		}
		if(dif == 4)
		{
			timeDelay = 1;
			poolSize = 25;
			percentage [1] = 80;
		}




	}

	public void increaseDifficulty()
	{
		difficulty++;
		if (difficulty == 2) {
			percentage [0] -= 10;
			percentage [1] -= 5;
		}
		else if(difficulty == 3)
		{
			percentage [0] -= 20;
			percentage [1] -= 5;
		}
	}

	void difficultySetter()
	{
		if (difficulty == 1) {
			percentage [1] = 90;		
		}
		else if(difficulty == 2)
		{
			percentage[1] = 80;
		}
		else if(difficulty == 3)
		{
			percentage[1] = 70;
		}
	}

	void setActiver(GameObject [] obj, bool tof)
	{
		for(int o = 0; o < obj.Length; o++)
		{
			obj[o].SetActive(tof);
		}
	}

	void rePool()
	{
		int rand = 0;
		pool = new GameObject[poolSize];


		for(int i = 0; i < pool.Length; i++)
		{
			// A roll of 0 to 99 picks the kind: below percentage[0] gives a normal enemy, below
			// percentage[1] a non-enemy, and otherwise a heavy enemy. For example, with percentage
			// {60, 98} a roll of 75 gives a non-enemy.
			rand = Random.Range(0,100);

			if(rand >= 0 && rand < percentage[0])
			{
				int num = Random.Range(0, normalEnemies.Length);
				spawnNow = normalEnemies[num];
			}

			else if(rand >= percentage[0] && rand < percentage[1])
			{
				int num = Random.Range(0, notEnemies.Length);
				if(Application.loadedLevelName == "Mission One"){
					// poolCounter counts pools already built. In Mission One the first pool turns
					// non-enemy rolls into normal enemies, and in Mission Two the second pool
					// turns them into heavy enemies.
					if(poolCounter < 1)
					{
						spawnNow = normalEnemies[Random.Range(0, normalEnemies.Length)];
					}
					else
						spawnNow = notEnemies[num];
				}
				else if(Application.loadedLevelName == "Mission Two"){
					if(poolCounter == 1)
					{
						spawnNow = heavyEnemies[Random.Range(0, heavyEnemies.Length)];
					}
					else
						spawnNow = notEnemies[num];
				}
				else
					spawnNow = notEnemies[num];
			}
			else if(rand >= percentage[1])
			{
				int num = Random.Range(0, heavyEnemies.Length);
				spawnNow = heavyEnemies[num];
			}
			Vector3 spawnPos = spawnPoints.transform.position;
			spawnPos.x = Random.Range(spawnXrange[0], spawnXrange[1]);
			pool[i] = Instantiate(spawnNow, spawnPos, Quaternion.Euler(spawnRotation)) as GameObject;
		}
		poolCounter++;


	}

	int poolCounter = 0;
	GameObject spawnNow;
	float timer;
	int counter;
	void FixedUpdate () 
	{
		if (timer < Time.time) {
			if (counter < poolSize) {
				pool[counter].SetActive(true);
				counter++;
			}
			else{
				counter = 0;
				rePool();
			}
			timer = Time.time + timeDelay;
		}
	}
}
