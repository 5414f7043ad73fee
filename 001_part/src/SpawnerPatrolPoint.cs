using UnityEngine;
using System;
using SpriteExtensions;

public class SpawnerPatrolPoint : Spawner
{
    public int patrolNum = 0;
    public int pointNum = 0;

    // Use this for initialization
    protected override void Awake()
    {

        //Note that this class derives from Spawner and then this line extends the Awake() in that class.
        //Since the class is derived from spawner it runs that first, sets basic info like seed.
        base.Awake();

        spawnerType = "PatrolPoint";
    }

    /// <summary>
    /// The name argument is ignored; every point comes from loadLevel.patrolPointPrefab.
    /// </summary>
    public override void spawn(String unused)
    {

        // Uses the same starting z of -0.7 as spawned objects.
        Vector3 newPosition = new Vector3(transform.position.x, transform.position.y, -0.7f);

        GameObject newPatrolPoint = (GameObject)Instantiate(loadLevel.patrolPointPrefab, newPosition, Quaternion.Euler(0f, 0f, 0f));
        PatrolPoint newPatrolPointScript = newPatrolPoint.GetComponent<PatrolPoint>();

        newPatrolPoint.name = "PatrolPoint (" + newPatrolPointScript.UID + ")";
        // The patrol and point numbers are copied onto the point as they are.
        newPatrolPointScript.patrolNum = patrolNum;
        newPatrolPointScript.pointNum = pointNum;
        newPatrolPointScript.startingChunk = startingChunk;
        newPatrolPointScript.scenarioChoice = scenarioChoice;
        newPatrolPointScript.startingPosition = transform.position;
        newPatrolPoint.transform.parent = gc.patrolPointsNest.transform; 
       

        // One-shot: the spawner destroys itself right after creating its point.
        spawned = true;
        Destroy(this.gameObject);
    }

    

	// Update is called once per frame
	void Update () {
	
	}
}
