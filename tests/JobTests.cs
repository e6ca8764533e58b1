/*
 * xUnit makes a new JobTests instance for each fact, so every test gets a fresh Scene, and
 * Engine.NewScene resets the shared scene list and cursor. Each test feeds input lines through
 * Scene.Frame and then checks transforms, pitch and the cube's aimed and held flags.
 */
using UnityEngine;
using Xunit;

public class JobTests
{
    readonly Scene scene = new Scene();
    Transform Player => scene.player.transform;
    Transform Box => scene.cube.transform;
    bool Aimed => scene.cube.GetComponent<InteractableController>().IsActivated;

    void Run(string line, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            scene.Frame(line);
        }
    }

    /// <summary>
    /// Moving actual at most 1e-4 toward expected brings any value that close onto expected before
    /// the equality check, giving a small tolerance.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.Equal(expected, Vector3.MoveTowards(actual, expected, 1e-4f));

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCamera()
    {
        Run("1 1 0 0");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // One frame of Mouse X 1 and Mouse Y 1 is expected to give 2 degrees of body yaw and -2
        // degrees of camera pitch.
        Assert.Equal(Quaternion.Euler(0, 2, 0), Player.localRotation);
        Assert.Equal(Quaternion.Euler(-2, 0, 0), scene.look.transform.localRotation);
        Assert.Equal(-2, scene.look.Pubrotate);
    }

    [Fact]
    public void RayActivatesTheCubeUntilItLooksAway()
    {
        Run("0 0 0 0");
        Assert.True(Aimed);
        // A 45-degree turn swings the ray off the box, so it hits nothing and the cube must no
        // longer report itself aimed.
        Run("45 0 0 0");
        Assert.Null(scene.look.rayinfo.collider);
        Assert.False(Aimed);
    }

    [Fact]
    public void WalksAlongTheBodyAndFallsFasterOffTheGround()
    {
        // Starts 3 above the ground top at y 0, so both frames happen in the air.
        Player.position = new Vector3(0, 3, 0);
        Run("45 0 0 1");
        Run("0 0 0 0");
        Near(new Vector3(0.24f, 3 - 0.00364f * 3, 0), Player.position);
    }

    [Fact]
    public void EPicksUpTheAimedCubeAndDropsTheHeldOne()
    {
        Run("0 0 0 0 E");
        Assert.True(scene.cube.IsCubeHeld);
        Assert.Same(Player, Box.parent);
        Assert.Equal(Quaternion.identity, Box.localRotation);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, scene.cube.GetComponent<Rigidbody>().constraints);
        Run("0 0 0 0");
        Assert.True(Aimed);
        Run("0 0 0 0 E");
        Assert.False(scene.cube.IsCubeHeld);
        Assert.Null(Box.parent);
        Assert.Equal(RigidbodyConstraints.None, scene.cube.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void HeldCubeMovesTowardTheTrackerThatFollowsThePitch()
    {
        Run("0 0 0 0 E");
        // The expected step of 0.1 toward the tracker equals trackingSpeed 5 times the stub's
        // deltaTime of 0.02.
        Run("0 45 0 0", 2);
        Transform tracker = scene.cube.CubeTracker.transform;
        Assert.Equal(new Vector3(0, 0.5f, 1), tracker.localPosition);
        Vector3 before = Box.localPosition;
        Run("0 0 0 0");
        Near(Vector3.MoveTowards(before, tracker.localPosition, 0.1f), Box.localPosition);
    }

    [Fact]
    public void CubeIsPlacedFromThePositionRememberedAtThePlayersX()
    {
        Vector3 start = Box.position;
        Run("0 0 0 0 E");
        Run("0 0 0 0", 5);
        Run("0 0 0 0 E");
        Vector3 carried = Box.position;
        // Standing at x -4.95 is expected to restore the cube's start position, and returning to x
        // 0 the place it was put down.
        Player.position = new Vector3(-4.95f, 1, 0);
        Run("0 0 0 0");
        Assert.Equal(start, Box.position);
        Player.position = new Vector3(0, 1, 0);
        Run("0 0 0 0");
        Assert.Equal(carried, Box.position);
    }

    [Fact]
    public void PitchIsClampedBothWays()
    {
        // Mouse Y 100 is expected to clamp pitch at -90, and the next frame's -200 to swing past
        // and clamp at 90.
        Run("0 100 0 0");
        Assert.Equal(-90, scene.look.Pubrotate);
        Run("0 -200 0 0");
        Assert.Equal(90, scene.look.Pubrotate);
    }

    [Fact]
    public void CubeOutOfReachOrOffTheInteractableLayersIsNotAimed()
    {
        // The camera is now at z -1.5, 3.25 from the box's front face, beyond the reach of 3.
        Player.position = new Vector3(0, 1, -1.5f);
        Run("0 0 0 0");
        Assert.False(Aimed);
        Player.position = new Vector3(0, 1, 0);
        // Layer 0 has no bit in the 1 << 7 interactable mask.
        scene.cube.gameObject.layer = 0;
        Run("0 0 0 0");
        Assert.False(Aimed);
    }

    [Fact]
    public void EWhileNotAimedPicksNothingUp()
    {
        Run("45 0 0 0");
        Run("0 0 0 0 E");
        Assert.False(scene.cube.IsCubeHeld);
        Assert.Null(Box.parent);
    }

    [Fact]
    public void GravityStopsOnTheGround()
    {
        Player.position = new Vector3(0, 1.5f, 0);
        Run("0 0 0 0", 30);
        float landed = Player.position.y;
        Assert.InRange(landed, 1.35f, 1.4f);
        // Once landed, another 30 frames must leave the height exactly unchanged.
        Run("0 0 0 0", 30);
        Assert.Equal(landed, Player.position.y);
    }

    [Fact]
    public void SkippedKeysAndPlacesBetweenKeysAreInterpolated()
    {
        Run("0 0 0 0 E");
        Run("0 0 1 0", 2);
        Vector3 atTwoTenths = Box.position;
        Run("0 0 1 0");
        Vector3 atHalf = Box.position;
        Run("0 0 1 0", 2);
        Run("0 0 0 0 E");
        // Expects the midpoint of the positions recorded after two and after three frames of
        // walking.
        Player.position = new Vector3(0.35f, 1, 0);
        Run("0 0 0 0");
        Near((atTwoTenths + atHalf) * 0.5f, Box.position);
    }
}
