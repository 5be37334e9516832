/*
 * Holds tunable prices, coefficients and salary tables as inspector fields, and exposes the most
 * recently awakened instance through the static Instance.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour
{
    public static GameInfo Instance;
    public int[] pricesPosadka;
    public int koef_KM;
    public int[] pricesForKm;
    public int[] pricesCars;
    public int[] zarplats;
    public int priceNight;
    public int priceVillageDay;
    public int priceVillageNight;
    public float koefForNight;
    public int needZayavokForZP = 5;
	private void Awake(){
		Instance = this;
	}
}
