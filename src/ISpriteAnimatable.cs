/*
 * Contract for items that step by elapsed time and link to prev and next neighbours.
 */
using UnityEngine;

public interface ISpriteAnimatable
{
    bool StepAnim(float time);
    ISpriteAnimatable prev { get; set; }
    ISpriteAnimatable next { get; set; }
}
