/*
 * Contract for setting a render camera, with or without an explicit Camera argument.
 */
using UnityEngine;

public interface IUseCamera
{
    void SetCamera();
    void SetCamera(Camera c);
    Camera RenderCamera { set; get; }
}
