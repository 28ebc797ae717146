/*
 * Each LateUpdate, after targets have moved, this object moves the fraction smoothing of the way
 * toward the target.
 */
using UnityEngine;

public class follow : MonoBehaviour
{
    public Transform target;
    public float smoothing;
    
    void Start()
    {
        
    }

    
    void LateUpdate()
    {
        if(target != null && transform.position != target.position)
        {
            transform.position = Vector3.Lerp(transform.position, target.position, smoothing);
        }
    }
}
