/*
 * Multiplies each legacy animation state's speed by (1 - mPercentAdd) on Start; the default -.25
 * gives 125%.
 */
using UnityEngine;

public class AnimationSpeedChanger : MonoBehaviour
{
    public float mPercentAdd = -.25f;
    void Start()
    {
        foreach (AnimationState animationState in animation)
        {
            animationState.speed -= animationState.speed * mPercentAdd;
        }   
    }
}
