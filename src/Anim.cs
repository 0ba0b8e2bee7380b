/*
 * Freezes the attached Animator by setting its playback speed to zero.
 */
using UnityEngine;

public class Anim : MonoBehaviour
{
    public void AnimationSpeedZero()
    {
        GetComponent<Animator>().speed = 0;
    }
}
