/*
 * Reads the saved "LowerDetail" preference once at start. A value of 1 hides every high-detail
 * hangar object and turns on the low light, and any other value does the reverse.
 */
using UnityEngine;

public class AngarGraphicControl : MonoBehaviour
{
    int isActiveLowD;
    public GameObject[] hightObjects;
    public GameObject lowLight;
    /// <summary>
    /// смотрит какой тип графики надо перерисовать в ангаре
    /// </summary>
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset preference gets the
        // high-detail setup.
        isActiveLowD = PlayerPrefs.GetInt("LowerDetail");
        if(isActiveLowD == 1) {
            for (int i = 0; i < hightObjects.Length; i++)
            {
                hightObjects[i].SetActive(false);
            }
            lowLight.SetActive(true);
        }
        else {
            for (int i = 0; i < hightObjects.Length; i++)
            {
                hightObjects[i].SetActive(true);
            }
            lowLight.SetActive(false);
        }
    }
}
