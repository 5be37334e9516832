using UnityEngine;

/// <summary>
/// Tram station: when the tram stands by the waiting passengers they board it, and each one in is
/// counted and pays the boarding price.
/// </summary>
public class StationControl : MonoBehaviour {
	public static StationControl Instance;

	public TramMove tram;
	public BusPassengerAI[] passengers;
	public float distanceToTram = 20f;
	public UILabel labPerevezValue;
	public int sumTransported = 0;

	void Awake () {
		Instance = this;
	}

	void FixedUpdate () {
		labPerevezValue.text = sumTransported.ToString();
		if(tram.KMH != 0){
			return;
		}
		foreach(BusPassengerAI pass in passengers){
			// A passenger already walking in, or gone, is skipped.
			if(pass && !pass.goToDoor && Vector3.Distance(pass.transform.position, tram.transform.position) < distanceToTram){
				pass.curTram = tram.transform;
				pass.GetTargetFromTram();
				pass.goToDoor = true;
			}
		}
	}

	public void PlusSumTranspoted () {
		sumTransported++;
		int currMoney = SPlayerPrefs.GetInt("SMoney");
		currMoney += GameInfo.Instance.pricesPosadka[PlayerPrefs.GetInt("ChoosenBus")];
		SPlayerPrefs.SetInt("SMoney", currMoney);
		MoneyLabelControl.Instance.UpdateFromPrefs();
	}
}
