using UnityEngine;

/// <summary>
/// Holds only scene references for tram doors, the walk path and driver seats; it runs no logic of
/// its own.
/// </summary>
public class TramAI : MonoBehaviour {
    /// <summary>
    /// Wheels
    /// </summary>
    public Transform[] wheels;
    /// <summary>
    /// ВХоды в трамвай для анимации дверей
    /// </summary>
    public Transform[] vhodi;
    public Transform vihod;
    /// <summary>
    /// конечные точки проходм
    /// </summary>
    public Transform insidePos1;
    /// <summary>
    /// конечные точки проходм
    /// </summary>
    public Transform indsidePos2;
    /// <summary>
    /// точки драйвера, чтобы садиться
    /// </summary>
    public Transform[] pointsToSit;
    public Light halo1;
    public Light halo2;
}
