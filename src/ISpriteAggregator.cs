/*
 * Contract for sprite aggregation: Aggregate receives path, GUID and asset-loading callbacks, and
 * the members expose source textures, frames, a packed material and trimming choice.
 */
using UnityEngine;

public interface ISpriteAggregator
{
    void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);
    Texture2D[] SourceTextures { get; }
    CSpriteFrame[] SpriteFrames { get; }
    Material GetPackedMaterial(out string errString);
    CSpriteFrame DefaultFrame { get; }
    void SetUVs(Rect uvs);
    GameObject gameObject { get; }
    bool DoNotTrimImages { get; }
}
