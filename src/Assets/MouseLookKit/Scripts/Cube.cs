using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;
public partial class Cube : MonoBehaviour
{
    public GameObject player, CubeTracker;
    public float rangeMIN, rangeMAX, trackingSpeed;
    public bool IsCubeHeld;
    float ReferenceCeiling, ReferenceFloor, Lastroundedpos;
    InteractableController IC;
    GameObject cam;
    ParentConstraint PickupConstraint;
    Rigidbody RB;
    MouseLook ML;
    Dictionary<float, Vector3> memory;
    Vector3 nullposition;

    void Start()
    {
        //initializeing the various parts of the cube movement
        ReferenceCeiling = Mathf.Ceil(player.transform.position.x * 10f) / 10f;
        ReferenceFloor = Mathf.Floor(player.transform.position.x * 10f) / 10f;
        IC = this.gameObject.GetComponent<InteractableController>();
        // The camera must carry the MainCamera tag and a MouseLook.
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        PickupConstraint = GetComponent<ParentConstraint>();
        RB = GetComponent<Rigidbody>();
        ML = cam.GetComponent<MouseLook>();




        //initializing the dictionary so to later I can insert the position for te range, so the dictionary becomes imortant later
        float Check = rangeMIN;
        bool Terminate = false;
       memory = new Dictionary<float, Vector3>();
        // One key per step from rangeMIN up to rangeMAX, each holding the starting position; -5 to
        // 5 by 0.1 gives 101 keys. Rounding to tenths stops float drift splitting a spot into two
        // keys; a step under 0.05 rounds back onto the same key and Add throws.
        while (Terminate == false)
        {
            memory.Add(Check, this.transform.position);
            if (Check >= rangeMAX) { Terminate = true; }
            Check += GameManager.distance;
            Check = Mathf.Round(Check * 10f) / 10f;
        }
    }
    // Update is called once per frame
    void Update()
    {
        //reseting the parent of the cube
        if(IsCubeHeld==true&&Input.GetKeyDown(KeyCode.E)) {
            IsCubeHeld = false;
            transform.parent = null;
            RB.constraints = RigidbodyConstraints.None;
        
        
        } //checking if the interactable controller on the cube becomes activated, if so then E picks up the cube
        else if (IC.IsActivated == true)
        {   //picking up the cube
            if (Input.GetKeyDown(KeyCode.E))
            {
                IsCubeHeld = true;
                // Parenting keeps the cube's world position; only its rotation is reset to the
                // player's.
                transform.parent = player.transform; ;
                transform.localRotation = Quaternion.identity;
               
                RB.constraints = RigidbodyConstraints.FreezeRotation;
                // Seeds the last key so FixedUpdate's gap filling starts from the x where the cube
                // was picked up.
                Lastroundedpos = Mathf.Round(player.transform.position.x * 10f) / 10f;
     
                
            
            }


        }





    }
   
    private void FixedUpdate()
    {   // the first part is if you are holding the cube
        if(IsCubeHeld == true)
        { //this is the poisitioning for the cube's localposition so that the dimming does not happen, focused on lerping the cube to the cube trakcer suing the Moveowards
            // Moves in the player's local space, so the cube rides along with the player;
            // trackingSpeed 5 at 0.02 s gives 0.1 per step.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition,CubeTracker.transform.localPosition, trackingSpeed*Time.deltaTime);
            // filling the dictionary for the positions in the range
            float newpos = Mathf.Round(player.transform.position.x * 10f) / 10f;
          
            // Written before the gap fill, which reads memory[newpos]. An x beyond
            // rangeMIN..rangeMAX adds a new key.
            memory[Mathf.Round(player.transform.position.x * 10f) / 10f] = this.transform.position;
            bool Checker = false;
            //findng that's the player's moving towards th dictionary becasue we don't want weird paths
            
            if (newpos != Lastroundedpos) {
             float IncreasingPos = Lastroundedpos;
                float direction =0;
                if (newpos > Lastroundedpos) { direction = GameManager.distance; }
                
                if (newpos < Lastroundedpos) { direction = -GameManager.distance; }
                while(Checker==false)
                {
                   IncreasingPos += direction;
                    IncreasingPos =   Mathf.Round(IncreasingPos * 10f) / 10f;;
                    // Exact float comparison holds because both sides are whole tenths rounded the
                    // same way; the loop ends only if stepping by distance lands on newpos.
                    if(IncreasingPos==newpos)
                    {
                        Checker = true;
                    }
                    else
                    {
                        memory[IncreasingPos] = Vector3.Lerp(memory[Lastroundedpos], memory[newpos], Mathf.InverseLerp(Lastroundedpos, newpos, IncreasingPos));
                    }
                }
            }
            
            Lastroundedpos = newpos;

                memory[Mathf.Round(player.transform.position.x * 10f) / 10f] = this.transform.position;
             

                    }
        else
        {//if player is not holding the cube, then the position of the cube will be looked up in the dictionary as the Keys  for that position are the ceiling and floor of a target position


            // Interpolates between the keys below and above the player's x: at 0.35, halfway from
            // key 0.3 to 0.4. On a whole tenth both keys match and InverseLerp gives 0. An x with
            // no key throws.
            this.transform.position =  Vector3.Lerp(memory[Mathf.Floor(player.transform.position.x* 10f) / 10f],memory[Mathf.Ceil(player.transform.position.x * 10f) / 10f],Mathf.InverseLerp(Mathf.Floor(player.transform.position.x * 10f) / 10f, Mathf.Ceil(player.transform.position.x * 10f) / 10f, player.transform.position.x));
           
        }



    }

    float findvaildspot(int dircetion, float initialX)
    {// I figured that using a while loop with a traversing then returining at the end because if will foce the code into this function and thus not do anything else
        bool found = false;
        float ret;
        if (dircetion > 0)
        {
            ret = Mathf.Ceil(initialX * 10f) / 10f;
            
            while (found==false)
            {
                ret = Mathf.Round((ret + GameManager.distance) * 10f) / 10f;
                if(memory[ret]!=nullposition)
                  {
                    found=true;
                    return ret;

                }
                            }
        }
        else
        {
            ret = Mathf.Floor(initialX * 10f) / 10f;
           
            while (found == false)
            {
                ret = Mathf.Round((ret - GameManager.distance) * 10f) / 10f;
                if (memory[ret] != nullposition)
                {
                    found = true;
                    return ret;

                }
                
            }
        }
        return 0f;
    }

    public Cube()
    {
        nullposition = new Vector3(0f, 690f, 0f);
    }
}
