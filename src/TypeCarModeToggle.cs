using UnityEngine;

public class TypeCarModeToggle : MonoBehaviour
{
    public GameObject lab_Toogle;

	public UILabel labLevelDetail;

    int lower; // 0 = symulacja, 1 = arcade, 2 = drift

    void Start()
    {
        lower = PlayerPrefs.GetInt ("TypeCarMode");
    }

    /// <summary>
    /// Refreshed every fixed step, but only while Settings is open. A stored value outside 0 to 2
    /// leaves the label unchanged.
    /// </summary>
    void FixedUpdate()
    {
        if (NMenu.Instance.State == NMenu.NMenuState.Settings)
        {
			if(lower == 0)
			{
				labLevelDetail.text = Localizator.Instanse.vivod["Sim"];
			}
			if(lower == 1)
			{
				labLevelDetail.text = Localizator.Instanse.vivod["Arc"];
			}
			if(lower == 2)
			{
				labLevelDetail.text = Localizator.Instanse.vivod["Drift"];
			}
        }
    }

    /// <summary>
    /// Cycles 0, 1, 2, 0 and saves at once; any other value goes to 0.
    /// </summary>
    public void Toogle_Click()
    {
		if (lower == 0) { 
			lower = 1;
			PlayerPrefs.SetInt ("TypeCarMode", 1);}
		else if (lower == 1) { 
			lower = 2; 
			PlayerPrefs.SetInt ("TypeCarMode", 2);}
		else {
			lower = 0;
			PlayerPrefs.SetInt ("TypeCarMode", 0);
		}
    }
}
