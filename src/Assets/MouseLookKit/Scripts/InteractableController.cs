using UnityEngine;
public partial class InteractableController : MonoBehaviour
{
    public bool IsActivated;
    public Collider Col;
    MouseLook ML;

    void Start()
    {
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        ML = cam.GetComponent<MouseLook>();
    }

    // Update is called once per frame
    void Update()
    {   //if the collider for the interactable object becomes in the vision of the raycast breaks, then it will deactive
        if (IsActivated == true)
        {
            // Only clears the flag; MouseLook's ray sets it again each frame it hits this object.
            if (ML.rayinfo.collider != Col) { IsActivated = false; }
        }
    }
}
