/*
 * Shows the control-type label and button only while the menu is in the Settings state, and
 * refreshes the caption from the saved "TypeControl" value each physics step. The button cycles
 * the type through 0, 1 and 2 and saves each choice.
 */
using UnityEngine;

public class ChangeTypeControl : MonoBehaviour {

    public GameObject labType;
    public GameObject ButType;
    public UILabel l_but_contr;
    int TypeControl;
	
	void FixedUpdate () 
    {
        if (NMenu.Instance.State == NMenu.NMenuState.Settings) {
            labType.SetActive(true);
            ButType.SetActive(true);
            // Reading the preference every FixedUpdate keeps the field in step with storage, and a
            // missing key reads as 0, which is tilt.
            TypeControl =  PlayerPrefs.GetInt("TypeControl");
            if(TypeControl == 0)
                l_but_contr.text = Localizator.Instanse.vivod["Tilt"];
            if(TypeControl == 1)
                l_but_contr.text = Localizator.Instanse.vivod["Arrows"];
            if(TypeControl == 2)
                l_but_contr.text = Localizator.Instanse.vivod["Rudder"];
        }
        else {
            labType.SetActive(false);
            ButType.SetActive(false);
        }
	}

    public void Button_Type_Click()
    {
        // Any value other than 0 or 1, including 2, falls through to the else branch and wraps
        // back to 0.
        if (TypeControl == 0)
        {
            TypeControl = 1;
            l_but_contr.text = Localizator.Instanse.vivod["Arrows"];
        }
        else if (TypeControl == 1)
        {
            TypeControl = 2;
            l_but_contr.text = Localizator.Instanse.vivod["Rudder"];
        }
        else
        {
            TypeControl = 0;
            l_but_contr.text = Localizator.Instanse.vivod["Tilt"];
        }
        //запоминаем тип управления
        PlayerPrefs.SetInt("TypeControl", TypeControl);
    }
}
