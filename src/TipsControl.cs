/*
 * Shows a random tip in Russian or English by system language, and swaps in another after about
 * ten seconds or on click; both paths reset the shared timer t.
 */
using UnityEngine;

public class TipsControl : MonoBehaviour
{
    SystemLanguage lang;
    public UILabel lab_Podskazka;
    public string[] rusPodskazki;
    public string[] engPodskazki;
    int numTip;
    float t = 0;

    void Start()
    {
        lang = Application.systemLanguage;
        // The index is drawn from the Russian array's length and used for both arrays, and it can
        // repeat the tip already shown.
        numTip = Random.Range(0, rusPodskazki.Length);
        ChangeInfoTip(numTip);
    }

    void FixedUpdate()
    {
        if(t <= 10)
        {
            t += Time.deltaTime;
        }
        else
        {
            OnTip_click();
        }
    }

    public void OnTip_click()
    {
        numTip = Random.Range(0, rusPodskazki.Length);
        ChangeInfoTip(numTip);
        t = 0;
    }

    private void ChangeInfoTip(int num)
    {
        if (lang == SystemLanguage.Russian)
        {
            lab_Podskazka.text = rusPodskazki[num];
        }
        else
        {
            lab_Podskazka.text = engPodskazki[num];
        }
    }
}
