/*
 * Exposes a component statically, with an inspector-assigned array of character prefabs.
 */
using UnityEngine;
using UnityEngine.AI;

public class SpawnPatrulPeshehods : MonoBehaviour {
    public static SpawnPatrulPeshehods Instance;
    /// <summary>
    /// Each Awake overwrites Instance, so the last-awakened component wins.
    /// </summary>
    void Awake() { Instance = this; }

    public GameObject[] charPrefabs;
}
