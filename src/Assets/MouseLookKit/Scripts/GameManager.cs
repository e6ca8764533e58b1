using UnityEngine;

/// <summary>
/// Cube's gap fill ends only by landing exactly on a tenth of x; 0.1 always does.
/// </summary>
public class GameManager : MonoBehaviour
{
    // the step of Cube's memory keys along the player's x
    public static float distance = 0.1f;
}
