/*
 * Declares update, late update and fixed update hooks together with a settable valid flag.
 */
using UnityEngine;

public interface IUpdater
{
    bool valid { get; set; }

    void OnUpdate(float deltaTime);

    void OnLateUpdate(float deltaTime);

    void OnFixedUpdate(float deltaTime);
}
