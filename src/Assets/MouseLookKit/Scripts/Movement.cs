/*
 * Moves a CharacterController: Update samples the horizontal and vertical axes, and FixedUpdate
 * moves along the body's right and forward axes at speed, adding gravity while a 0.4-radius sphere
 * at groundcheck touches nothing on the collidable layers.
 */
using UnityEngine;

public partial class Movement : MonoBehaviour
{
    public CharacterController controller;
    public Transform groundcheck;
    public LayerMask collidable;
    public float speed, gravity;
    Vector3 fallVelocity;

    public Movement()
    {
        speed = 12f;
        gravity = -9.1f;
    }

    float x;
    float z;
  


    void Update()
{
        x = Input.GetAxis("Horizontal");
        z = Input.GetAxis("Vertical");

      


}

    void FixedUpdate()
    {

        bool Checkground = Physics.CheckSphere(groundcheck.position, 0.4f, collidable);



        Vector3 move = transform.right * x + transform.forward * z;

        controller.Move(move * speed * Time.deltaTime);

       
        
      


        // check if the player is not grounded


        if (!Checkground)
        //apply gravity
        {
            // Fall speed builds up each step while airborne and is reset to zero once grounded.
            fallVelocity.y += gravity * Time.deltaTime;
          
            controller.Move(fallVelocity * Time.deltaTime);


        }
       
            else { fallVelocity.y = 0; }
        







    }
   
}
