/*
 * Keeps a character walking: each frame, when an Animator is present, it freezes Rigidbody
 * rotation and sets the "Speed" parameter to 1.
 */
using UnityEngine;

public class ManWalk : MonoBehaviour
{
    
    protected Animator animator;
    float speed;
	Rigidbody body;

	void Start()
    {

		body = GetComponent<Rigidbody>();
           animator = GetComponent<Animator>();
        
    }

    void Update()
    {
        if(animator)
        {
			if (body.constraints != RigidbodyConstraints.FreezeRotation)
			{
				body.constraints = RigidbodyConstraints.FreezeRotation;
			}
				animator.SetFloat("Speed", 1);
        }
    }

   

}
