/*
 * Sets a Y-axis start rotation, given in degrees, on this object's particle system and plays it,
 * but only while InGameController.Inst and its player exist.
 */
using UnityEngine;

public class ParticleRotationY : MonoBehaviour
{
    private float rotationY = 0.0f;
    public void SetRotationY(float angleY)
    {
        rotationY = angleY;
        PlayParticle();
    }

    private void PlayParticle()
    {
        if(InGameController.Inst == null)
        {
            Debug.Log("Null Of InGameController.Inst");
            return;
        }
        if (InGameController.Inst.FindPlayer() == null)
        {
            Debug.Log("Null Of FindPlayer()");
            return;
        }
        var particleSystem = GetComponent<ParticleSystem>();
        if (particleSystem == null)
        {
            Debug.Log("Null Of particleSystem");
            return;
        }
        // The angle is converted to radians because startRotation3D takes radians; 90 degrees
        // becomes about 1.571 on Y alone.
        var rotation = Vector3.up * rotationY * Mathf.Deg2Rad;
        particleSystem.startRotation3D = rotation;
        particleSystem.Play();
    }
}
