// Plain stand-in for the outside crowd asset (PopulationEngine), written from its callers; not the
// real asset. The generator spawns people from prefabs; the motor sends a person to a stage.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace PopulationEngine
{
    public class PopulationGenerator : MonoBehaviour
    {
        public int totalToSpawn;
        public GameObject[] peoplePrefabs;
        public Transform[] spawnPoints;

        // totalToSpawn people, each from a random prefab at a random spawn point.
        public void ManualGeneration()
        {
            for (int i = 0; i < totalToSpawn; i++)
            {
                var prefab = peoplePrefabs[Random.Range(0, peoplePrefabs.Length)];
                var at = spawnPoints[Random.Range(0, spawnPoints.Length)];
                Instantiate(prefab, at.position, at.rotation);
            }
        }
    }

    public class NPCMotor : MonoBehaviour
    {
        public List<Transform> currentPlacesTransforms = new List<Transform>();
        public bool atEvent;

        public void AlertNPCToStage(Transform area)
        {
            atEvent = true;
            GetComponent<NavMeshAgent>().SetDestination(area.position);
        }
    }
}
