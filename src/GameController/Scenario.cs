/*
 * Component holding a scenario chunk name; its Start does nothing.
 */
using UnityEngine;


public class Scenario : MonoBehaviour
{

    public string scenarioChunk;

    void Start()
    {

    }
}
