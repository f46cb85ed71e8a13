/*
 * Inspector data only for a fence: pole and plank objects, a road collider, an offset and a
 * length.
 */
using UnityEngine;

public class Fence : MonoBehaviour
{
    public GameObject pole;
    public GameObject planks;
    public Collider road;
    public Vector3 offset;
    public float length = 2f;
}
