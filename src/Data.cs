/*
 * Singleton with a protected constructor and a private nested zombie data struct.
 */
using UnityEngine;

public class Data : Singleton<Data>
{
    protected Data() { }

    private struct ZombieData
    {
        public float SpawnTime;
        public string ZombieName;
        public double BrainsBaseAmount;
        public float WalkSpeed;
    }
}
