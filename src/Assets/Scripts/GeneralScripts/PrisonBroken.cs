/*
 * Plain pair of integer IDs, for a chunk and a prison, with no behaviour.
 */
using UnityEngine;

public class PrisonBroken
{
    public int chunkID;
    public int prisonID;
}
