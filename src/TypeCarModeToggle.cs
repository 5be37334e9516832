/*
 * Cycles a stored car mode through 0, 1 and 2 on each click, saving it to preferences, and shows
 * its localized name while the menu is in Settings.
 */
using UnityEngine;

public class TypeCarModeToggle : MonoBehaviour
{
    public GameObject lab_Toogle;

	public UILabel labLevelDetail;

    int typeCarMode; // 0 = symulacja, 1 = arcade, 2 = drift

    void Start()
    {
        typeCarMode = PlayerPrefs.GetInt ("TypeCarMode");
    }

    void FixedUpdate()
    {
        // The label is rewritten every physics step, but only in Settings; a stored value outside
        // 0 to 2 leaves it unchanged.
        if (NMenu.Instance.State == NMenu.NMenuState.Settings)
        {
			if(typeCarMode == 0)
			{
				labLevelDetail.text = Localizator.Instanse.vivod["Sim"];
			}
			if(typeCarMode == 1)
			{
				labLevelDetail.text = Localizator.Instanse.vivod["Arc"];
			}
			if(typeCarMode == 2)
			{
				labLevelDetail.text = Localizator.Instanse.vivod["Drift"];
			}
        }
    }

    public void Toogle_Click()
    {
		if (typeCarMode == 0) { 
			typeCarMode = 1;
			PlayerPrefs.SetInt ("TypeCarMode", 1);}
		else if (typeCarMode == 1) { 
			typeCarMode = 2; 
			PlayerPrefs.SetInt ("TypeCarMode", 2);}
		else {
			typeCarMode = 0;
			PlayerPrefs.SetInt ("TypeCarMode", 0);
		}
    }
}
