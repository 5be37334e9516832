/*
 * Holds a money count read from the "SMoney" preference at start, takes in-memory additions from
 * other code, and redraws the label from it every physics step.
 */
using UnityEngine;

public class MoneyLabelControl : MonoBehaviour
{
	public static MoneyLabelControl Instance;
    public UILabel labMoney;
    public int curMoney;							//current money including money get from goldpath and driving
    public bool withDollar;

    void Start()
    {
		Instance = this;
        UpdateFromPrefs();
    }

    public void UpdateFromPrefs()
    {
        curMoney = SPlayerPrefs.GetInt("SMoney");
    }

    public void PlusLocalMoney(int dobav) // для получения очков
    {
        curMoney += dobav;
    }

    void FixedUpdate()
    {
		if(withDollar)
		{
			labMoney.text = curMoney + " $";
		}
		else
		{
			// "N0" adds the culture's group separators and drops decimals, e.g. 12345 shows as
			// "12,345".
			labMoney.text = curMoney.ToString("N0");
		}
    }

}
