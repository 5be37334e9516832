/*
 * Sets the tip label once, in Awake, to a random entry from the Russian or English array by system
 * language, with the index taken from the Russian array's length.
 */
using UnityEngine;

public class TranslateTips : MonoBehaviour
{
    SystemLanguage languages;
    public UILabel lab_Podskazka;
    public string[] rusPodskazki;
    public string[] engPodskazki;

    void Awake()
    {
        languages = Application.systemLanguage;

        int numTip = Random.Range(0, rusPodskazki.Length);

        if (languages == SystemLanguage.Russian)
        {
            lab_Podskazka.text = rusPodskazki[numTip];
        }

        else
        {
            lab_Podskazka.text = engPodskazki[numTip];
        }
    }
}
