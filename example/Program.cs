// Plays the Unity host: builds the scene the scripts expect, then runs a frame for each line of input,
// "MouseX MouseY Horizontal Vertical [E]".
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Animations;

// Runs the scene from standard input. Each line sets the four input axes and, optionally, an E
// press for one frame. One engine frame is then run, and a summary line is printed with the player
// position, camera pitch, cube position and the cube's aimed and held flags. Scene builds and
// wires the objects once, through layers and references. Frame is then called once per line until
// ReadLine returns null at end of input.
Scene scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(scene.Frame(line));
}

public class Scene
{
    public GameObject player;
    public MouseLook look;
    public Cube cube;

    public Scene()
    {
        Engine.NewScene();
        // The ground is a 1-thick box centred at y -0.5, so its top is at y 0. Its layer 6 is the
        // bit the movement's collidable mask selects.
        GameObject ground = new GameObject { layer = 6 };
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        player = new GameObject();
        player.transform.position = new Vector3(0, 1, 0);
        Movement movement = player.AddComponent<Movement>();
        movement.controller = player.AddComponent<CharacterController>();
        // One below a player at y 1, so the ground check starts exactly on the ground surface at y
        // 0.
        movement.groundcheck = Child(new Vector3(0, -1, 0)).transform;
        // 1 << 6 = 64. The Physics calls match an object whose layer bit is set in the mask.
        movement.collidable = 1 << ground.layer;

        look = Child(new Vector3(0, 0.6f, 0)).AddComponent<MouseLook>();
        // Tagged so that a lookup by the MainCamera tag returns this camera object.
        look.gameObject.tag = "MainCamera";
        look.playerbody = player.transform;
        look.ReachDistance = 3;
        // 1 << 7 selects only the box's layer. Reach 3 covers the 1.75 from the camera (z 0) to
        // the box's front face (z 2 - 0.25).
        look.interactable = 1 << 7;

        CubeTracking tracking = Child(new Vector3(0, 0, 1.5f)).AddComponent<CubeTracking>();
        tracking.zPeak = 0.3f;
        tracking.zPickupOffset = 1.5f;
        tracking.zPeakOffset = 1;
        tracking.Yboundry = 0.5f;
        tracking.Ypeak = 1;

        // Set at the camera's world height 1.6, so a level ray from the start position hits it.
        GameObject box = new GameObject { layer = 7 };
        box.transform.position = new Vector3(0, 1.6f, 2);
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = new Vector3(0.5f, 0.5f, 0.5f);
        box.AddComponent<Rigidbody>();
        box.AddComponent<ParentConstraint>();
        box.AddComponent<InteractableController>().Col = collider;
        cube = box.AddComponent<Cube>();
        cube.player = player;
        cube.CubeTracker = tracking.gameObject;
        cube.rangeMIN = -5;
        cube.rangeMAX = 5;
        cube.trackingSpeed = 5;
    }

    /// <summary>
    /// The parent is set before localPosition, so the offset is taken relative to the player rather
    /// than to the world.
    /// </summary>
    GameObject Child(Vector3 localPosition)
    {
        GameObject child = new GameObject();
        child.transform.parent = player.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    public string Frame(string line)
    {
        // With fewer than four words, words[i] throws. A non-number makes float.Parse throw. The
        // invariant culture keeps '.' as the decimal mark in any locale.
        string[] words = line.Split(' ');
        string[] axes = { "Mouse X", "Mouse Y", "Horizontal", "Vertical" };
        for (int i = 0; i < 4; i++)
        {
            Input.axes[axes[i]] = float.Parse(words[i], CultureInfo.InvariantCulture);
        }
        // Engine.Frame clears keysDown after the behaviours run, so E counts as pressed for this
        // one frame only.
        if (words.Length > 4 && words[4] == "E")
        {
            Input.keysDown.Add(KeyCode.E);
        }
        Engine.Frame();
        return $"player {player.transform.position} pitch {look.Pubrotate.ToString("F2", CultureInfo.InvariantCulture)} cube {cube.transform.position} aimed {cube.GetComponent<InteractableController>().IsActivated} held {cube.IsCubeHeld}";
    }
}
