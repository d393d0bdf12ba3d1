/*
 * Moves a NavMeshAgent through every object tagged Destination in random order, looping once all
 * have been visited. Start shuffles the list and sets the first target. Update moves to the next
 * point once the path is ready and the agent is within 30 units.
 */
using UnityEngine;

public class Patrol : MonoBehaviour
{
    public GameObject[] points;
    NavMeshAgent agent;
    int NextPoint;
    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        NextPoint = 0;
        // Switched off so the agent does not slow down near a point it will leave early anyway.
        agent.autoBraking = false;
        points = GameObject.FindGameObjectsWithTag("Destination");
        ShufflePatrolPos();
        GotoNextPoint();
    }

    void ShufflePatrolPos()
    {
        for (int i = 0; i < points.Length; i++)
        {
            var tempObj = points[i];
            // Each slot swaps with a random slot from itself to the end; the int Range excludes
            // the maximum.
            int random = Random.Range(i, points.Length);
            points[i] = points[random];
            points[random] = tempObj;
        }
    }

    void GotoNextPoint()
    {
        if (points.Length == 0)
        {
            return;
        }
        if (NextPoint < points.Length)
        {
            agent.destination = points[NextPoint].transform.position;
            NextPoint += 1;
        }
        else
        {
            // After the last point, point 0 is set again, and the next call targets it once more
            // before moving to point 1.
            NextPoint = 0;
            agent.destination = points[0].transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!agent.pathPending && agent.remainingDistance < 30)
        {
            GotoNextPoint();
        }
    }
}
