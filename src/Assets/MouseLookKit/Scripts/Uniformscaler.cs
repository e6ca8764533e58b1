using UnityEngine;

/// <summary>
/// With no Update method, Unity adds no per-frame call for this component.
/// </summary>
public class Uniformscaler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

}
