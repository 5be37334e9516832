/*
 * Builds three money-prompt labels once at start from the stored "RewardedSum" and a Russian or
 * English phrase chosen by system language.
 */
using UnityEngine;

public class TransletedNeHvataet : MonoBehaviour
{
    public UILabel labNeHvataet;
    public UILabel labPlusMoney;
    public UILabel labGettingMoney;
    SystemLanguage lang;

    string part1;
    string part2;

    int plusMoney;

    void Start()
    {
        plusMoney = PlayerPrefs.GetInt ("RewardedSum");

        lang = Application.systemLanguage;

        if (lang == SystemLanguage.Russian)
        {
            part1 = "Не хватает денег? Заработай ";
            part2 = "$, посмотрев видео.";
        }

        else
        {
            part1 = "Not enough money? Earn ";
            part2 = "$ by watching video.";
        }

        // With a sum of 50 in English this reads "Not enough money? Earn 50$ by watching video.",
        // and the two labels below read "+50$" and "50$".
        labNeHvataet.text = part1 + plusMoney.ToString() + part2;

        labPlusMoney.text = "+"+plusMoney+"$";

        labGettingMoney.text = plusMoney + "$";
    }

}
