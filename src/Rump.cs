/*
 * Inspector data only: tube and pylon materials, a ground collider and a width that defaults to 2.
 */
using UnityEngine;

public class Rump : MonoBehaviour
{
    public Material tubeMaterial;
    public Material pylonMaterial;
    public Collider ground;
    public float width = 2f;
}
