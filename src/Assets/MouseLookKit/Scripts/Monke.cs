using UnityEngine;

/// <summary>
/// Both methods are empty, but Unity still invokes Update every frame.
/// </summary>
public class Monke : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
