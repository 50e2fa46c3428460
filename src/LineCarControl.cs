using UnityEngine;

/// <summary>
/// The car's controller. wheelControl is false for tilt steering.
/// </summary>
public class LineCarControl : MonoBehaviour
{
    public bool wheelControl;
}
