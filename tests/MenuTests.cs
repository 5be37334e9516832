/*
 * Checks the splash scene and the main menu. It covers the splash texts in the system language,
 * the splash fade and a single load of the menu, the settings cycles for control type and car mode
 * with their saved prefs, the music volume, and Play opening the garage. The language is set
 * through Game.Reset or Game.Load before the scene loads, so the start-up texts follow it.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashNamesTheMakerFadesAndLoadsTheMenuOnce()
	{
		Game.Load(0, SystemLanguage.Russian);
		// At one second the splash is fully visible, and by 2.5 seconds its alpha is below zero.
		// Over the whole run the menu scene is loaded exactly once.
		Game.Wait(1);
		Assert.Equal("DalneRia3D", Game.Text("labNameCompany"));
		Assert.Equal("представляет", Game.Text("labPresents"));
		Assert.Equal(1, Game.Get<UITexture>("sprPresent").alpha, 2);
		Game.Wait(1.5f);
		Assert.True(Game.Get<UITexture>("sprPresent").alpha < 0);
		Game.Wait(3);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Game.Log.ToString(), "loads scene 1"));
		Assert.NotNull(Game.Find("NMenu"));

		// Reloading in English shows the English word.
		Game.Load(0);
		Game.Wait(0.1f);
		Assert.Equal("presents", Game.Text("labPresents"));
	}

	[Fact]
	public void SettingsCycleTheControlsAndCarModeSaveThemAndPlayOpensTheGarage()
	{
		Game.Load(1);
		Game.Wait(0.1f);
		// Before settings are opened, the type button is hidden and the music scroll bar is
		// disabled.
		Assert.False(Game.Active("ButType"));
		Assert.False(Game.Get<UIScrollBar>("VolumeMusic").enabled);

		Game.Find("NMenu").SendMessage("OnSettingsButton_Click");
		Game.Wait(0.1f);
		Assert.True(Game.Active("labType") && Game.Active("ButType"));
		Assert.Equal(0.5f, Game.Get<AudioSource>("sourceMainMusic").volume);
		Assert.Equal("Tilt", Game.Text("l_but_contr"));
		// Each click moves the control type one step, from Tilt to Arrows to Rudder and back to
		// Tilt; a fourth click stores TypeControl as 1.
		foreach (string type in new[] { "Arrows", "Rudder", "Tilt" })
		{
			Game.Find("ChangeTypeControl").SendMessage("Button_Type_Click");
			Game.Wait(0.1f);
			Assert.Equal(type, Game.Text("l_but_contr"));
		}
		Game.Find("ChangeTypeControl").SendMessage("Button_Type_Click");
		Assert.Equal(1, PlayerPrefs.GetInt("TypeControl"));

		Game.Wait(0.1f);
		Assert.Equal("Simulator", Game.Text("labLevelDetail"));
		// Car mode cycles from Simulator to Arcade, Drift and back to Simulator, ending with
		// TypeCarMode at 0.
		foreach (string mode in new[] { "Arcade", "Drift", "Simulator" })
		{
			Game.Find("TypeCarModeToggle").SendMessage("Toogle_Click");
			Game.Wait(0.1f);
			Assert.Equal(mode, Game.Text("labLevelDetail"));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("TypeCarMode"));

		// After one frame, moving the scroll bar sets the music volume and saves it as
		// musicVolume.
		Game.Get<UIScrollBar>("VolumeMusic").value = 0.7f;
		Game.Wait(0.1f);
		Assert.Equal(0.7f, Game.Get<AudioSource>("sourceMainMusic").volume);
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("musicVolume"));

		Game.Find("NMenu").SendMessage("OnBackButton_Click");
		Game.Wait(0.1f);
		Assert.False(Game.Active("labType"));
		Game.Find("NMenu").SendMessage("OnPlayButton_Click");
		Game.Wait(0.1f);
		Assert.Contains("the game loads scene 2", Game.Log.ToString());
		Assert.NotNull(Game.Find("ShopControl"));
	}

	[Fact]
	public void ASavedControlTypeIsShownAndWordsFollowTheLanguage()
	{
		Game.Reset(SystemLanguage.Russian);
		// When settings open, the stored TypeControl 2 and TypeCarMode 1 are shown as their
		// Russian words.
		PlayerPrefs.SetInt("TypeControl", 2);
		PlayerPrefs.SetInt("TypeCarMode", 1);
		Host.Load(1);
		Game.Find("NMenu").SendMessage("OnSettingsButton_Click");
		Game.Wait(0.1f);
		Assert.Equal("Руль", Game.Text("l_but_contr"));
		Assert.Equal("Аркада", Game.Text("labLevelDetail"));
	}
}
