using UnityEngine;

public partial class CubeTracking : MonoBehaviour
{
    public float zPeak, zPickupOffset, zPeakOffset, Yboundry, Ypeak;
    MouseLook Ml;

    // Start is called before the first frame update
    void Start()
    {
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        Ml = cam.GetComponent<MouseLook>();
    }

    // Update is called once per frame
    void LateUpdate()
    {//I figured that this code need only to be done in the late update, becasue the update for transform.rotation for mouselook occurs whenever mouse moves, thus, checking this code
     //on late update and also solving the problem where the object doesn't come back down all the way solves the issue
        float yPick;
        // z eases from zPickupOffset toward zPeakOffset as |y| rises from zPeak to Yboundry, using
        // last frame's y.
        if (Mathf.Abs(transform.localPosition.y) > zPeak) { yPick = Mathf.Lerp(zPickupOffset, zPeakOffset, Mathf.InverseLerp(zPeak * Mathf.Sign(transform.localPosition.y), Yboundry * Mathf.Sign(transform.localPosition.y), transform.localPosition.y)); }
        else { yPick = zPickupOffset; }
        // Pitch 90 maps to -Ypeak and -90 to +Ypeak, then clamped to ±Yboundry; pitch -45 with
        // Ypeak 1 gives 0.5.
        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Clamp(Mathf.Lerp(-Ypeak, Ypeak, Mathf.InverseLerp(90, -90, Ml.Pubrotate)), -Yboundry, Yboundry), yPick);
       
    }
}
