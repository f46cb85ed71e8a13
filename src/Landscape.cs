/*
 * Inspector data only: road width, which defaults to 5, and the road, offroad and wall materials.
 */
using UnityEngine;

public class Landscape : MonoBehaviour
{
    public float roadWidth = 5f;
    public Material roadMaterial;
    public Material offroadMaterial;
    public Material wallMaterial;
}
