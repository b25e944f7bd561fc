/*
 * Static game settings, loaded from and saved to Setting.xml in the persistent data path through
 * SettingContainerV001. Only the sound flags, hand control, tutorial flag and clearStage go to the
 * file; the other fields are not saved.
 */
using System.IO;
using UnityEngine;

public static class SystemSetingV001 {
	/// <summary>
	/// Thirty ticks per second.
	/// </summary>
	public static float clock = 1.0f / 30.0f;
	public static bool testMode = false;
	public static int clearStage = -1;
	public static bool tutorial = true;
	public static bool getBook = false;
	public static bool setSoundMusic = true;
	public static bool setSoundEffect = true;
	public static bool handControl = false;
	public static int shareTime = 0;
	public static int day = 0;

	public static void Load() {
		string path = Path.Combine(Application.persistentDataPath, "Setting.xml");
		// With no file, the defaults above stay.
		if (!File.Exists(path)) {
			return;
		}
		// Only the first entry in the file is read.
		SettingPropetryV001 settingPropetry = SettingContainerV001.Load(path).settingPropertry[0];
		setSoundMusic = settingPropetry.setSoundMusic;
		setSoundEffect = settingPropetry.setSoundEffect;
		handControl = settingPropetry.handControl;
		tutorial = settingPropetry.mainmenuTutorial;
		clearStage = settingPropetry.clearStage;
	}

	public static void Save() {
		SettingPropetryV001 settingPropetry = new SettingPropetryV001();
		SettingContainerV001 settingContainer = new SettingContainerV001();
		settingContainer.settingPropertry = new SettingPropetryV001[1];

		settingPropetry.setSoundMusic = setSoundMusic;
		settingPropetry.setSoundEffect = setSoundEffect;
		settingPropetry.handControl = handControl;
		settingPropetry.mainmenuTutorial = tutorial;
		settingPropetry.clearStage = clearStage;

		settingContainer.settingPropertry[0] = settingPropetry;
		settingContainer.Save(Path.Combine(Application.persistentDataPath, "Setting.xml"));
	}

	public static bool CheckTimeShare() {
		// Compares the day of the month only, so a stored 5 matches the 5th of any month.
		return day != System.DateTime.Now.Day;
	}
}
