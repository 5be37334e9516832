/*
 * Fills the reward window's labels once at start with Russian text when the system language is
 * Russian and English otherwise, plus the reward amount read from preferences.
 */
using UnityEngine;

public class TranslateRewardWindowWords : MonoBehaviour 
{
    int plusMoney;

    public UILabel labAO1;
    public UILabel labAO2;
    public UILabel labOpen;

    public UILabel labTW1;
    public UILabel labTW2;
    public UILabel labOpen2;

    public UILabel labVideo1;
    public UILabel labVideo2;
    public UILabel labOpen3;

    public UILabel labPlusMoney;
    public UILabel labPlusMoney2;

	public UILabel labGood;
	public UILabel labBad;

    SystemLanguage lang;

    void Start () 
	{
        // A missing "RewardedSum" key reads as 0, so both amount labels then show "+ 0".
        plusMoney = PlayerPrefs.GetInt ("RewardedSum");

		lang = Application.systemLanguage;
		// Every language other than Russian gets the English set.
		if(lang == SystemLanguage.Russian)
		{
			labAO1.text = "Другие игры";
			labAO2.text = "Взгляни на наши другие игры";
			labOpen.text = "ОТКРЫТЬ";

			labTW1.text = "Твиттер";
			labTW2.text = "Размести пост у себя в твиттере";
			labOpen2.text = "ТВИТНУТЬ";

			labVideo1.text = "Видео";
			labVideo2.text = "Просмотрите видео и получите $";
			labOpen3.text = "СМОТРЕТЬ";

			// Both amount labels get the same text, e.g. "+ 50" for a stored sum of 50.
			labPlusMoney.text = "+ "+plusMoney.ToString();
            labPlusMoney2.text = "+ " + plusMoney.ToString();

			// The \r\n puts the greeting on its own line above the reward text.
			labGood.text = "Позравляем!\r\nВам начислено вознаграждение:";
			labBad.text = "Чтобы получить вознаграждение, досмотрите видео полностью";
		}
		else
		{
			labAO1.text = "Other games";
			labAO2.text = "Look at our games";
			labOpen.text = "OPEN";

			labTW1.text = "Twitter";
			labTW2.text = "Post it in your twitter";
			labOpen2.text = "TWIT";

			labVideo1.text = "Video";
			labVideo2.text = "Show Video Ad and get $";
			labOpen3.text = "WATCH";

			labPlusMoney.text = "+ "+plusMoney.ToString();
            labPlusMoney2.text = "+ " + plusMoney.ToString();

			labGood.text = "Congratulations!\r\nYour reward:";
			labBad.text = "To obtain the reward, watch entire Video Ad";
		}
	}
}
