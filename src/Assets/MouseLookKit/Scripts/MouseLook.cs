/*
 * Turns mouse input into first-person look: horizontal motion yaws the player body, vertical
 * motion pitches this camera, and each frame a forward ray within ReachDistance on the
 * interactable layers sets IsActivated on the InteractableController it hits.
 */
using UnityEngine;

public partial class MouseLook : MonoBehaviour
{ 
    public float MouseSensitivity, ReachDistance, Pubrotate;
    public Transform playerbody;
    public LayerMask interactable;
    public RaycastHit rayinfo;
    float xrotation;

    // Start is called before the first frame update
    void Start()
    {
        
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {//the code for the rotation is self explantory
        float mousex = Input.GetAxis("Mouse X") * MouseSensitivity;
        float mousey = Input.GetAxis("Mouse Y") * MouseSensitivity * Time.deltaTime;

            playerbody.Rotate(Vector3.up* mousex*Time.deltaTime);
       
            
        
        xrotation -= mousey;
       
        // Pitch is kept between straight up and straight down, and Pubrotate exposes this clamped
        // value to CubeTracking.
        xrotation = Mathf.Clamp(xrotation, -90f, 90f);

            transform.localRotation = Quaternion.Euler(xrotation, 0, 0);
            Pubrotate = xrotation;
        Debug.DrawRay(transform.position,transform.forward,Color.blue);


        // On a miss the out parameter is reset, so its collider is null and nothing is activated.
        Physics.Raycast(transform.position, transform.forward, out  rayinfo, ReachDistance, interactable);if (rayinfo.collider != null) {  InteractableController ic = rayinfo.collider.gameObject.GetComponent<InteractableController>();     ic.IsActivated = true; }
        
        
        
        
    }

    public MouseLook()
    {
        MouseSensitivity = 100f;
    }
}
