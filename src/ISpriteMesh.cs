/*
 * Contract for the mesh behind a SpriteRoot, exposing texture, material, vertex and UV arrays plus
 * refresh, colour and visibility operations.
 */
using UnityEngine;

public interface ISpriteMesh
{
    SpriteRoot sprite { set; get; }
    Texture texture { get; }
    Material material { get; }
    Vector3[] vertices { get; }
    Vector2[] uvs { get; }
    Vector2[] uvs2 { get; }
    bool UseUV2 { set; get; }

    void Init();

    void UpdateVerts();
    void UpdateUVs();
    void UpdateColors(Color color);
    void Hide(bool tf);
    bool IsHidden();
}
