/*
 * Spins its object every frame by Angles, scaled by SpeedOfRotation and frame time.
 */
using UnityEngine;

public class RotateThis : MonoBehaviour
{
    public float SpeedOfRotation = 10f;
    public Vector3 Angles = new Vector3();
    void Update()
    {
        transform.Rotate(Angles * Time.deltaTime * SpeedOfRotation);
    }
}
