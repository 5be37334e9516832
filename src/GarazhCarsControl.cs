/*
 * CreateNextCar destroys the current garage car and loads the prefab mainPath + names[num] from
 * Resources at slot posCars[num]. It parents the car there and hands it the fuel and repair
 * sliders.
 */
using UnityEngine;

public class GarazhCarsControl : MonoBehaviour
{
    public string mainPath;
    public string[] names;
    public GameObject myCar;
    public UISlider barBenz;
    public UISlider barRemont;
    public Transform[] posCars;
    public void CreateNextCar(int num)
    {
        Destroy(myCar);
        // names and posCars share the index num, so both arrays must cover it.
        myCar = Instantiate(Resources.Load(mainPath + names[num]), posCars[num].position, posCars[num].rotation) as GameObject;
        myCar.transform.parent = posCars[num];
        //задаем бары
        myCar.GetComponent<InitialisationParametrs>().barBenz = barBenz;
        myCar.GetComponent<InitialisationParametrs>().barRemont = barRemont;

        myCar.SetActive(true);
    }
}
