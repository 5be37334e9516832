/*
 * Marks this object's position with a red sphere of radius 0.5, drawn as a gizmo.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class wpAuto : MonoBehaviour
{
    void Start()
    {

    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.5f);
    }
}
