/*
 * Reads and writes game settings as XML with XmlSerializer: a SettingContainerV001 wraps an array
 * of SettingPropetryV001 records, which are saved to or loaded from a file path or parsed from a
 * string.
 */
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

[XmlRoot("SettingContainerV001Collection")]
public class SettingContainerV001
{
    /// <summary>
    /// The array element and each item are both named "SettingContainerV001", inside a
    /// "SettingContainerV001Collection" root; renaming these breaks reading existing files.
    /// </summary>
    [XmlArray("SettingContainerV001")]
    [XmlArrayItem("SettingContainerV001")]
    public SettingPropetryV001[] settingPropertry;

    public void Save(string path)
    {
        var serializer = new XmlSerializer(typeof(SettingContainerV001));
        // FileMode.Create truncates an existing file, so each save replaces the previous settings.
        using (var stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }
    public static SettingContainerV001 Load(string path)
    {
        var serializer = new XmlSerializer(typeof(SettingContainerV001));
        // FileMode.Open throws when the file is missing, so the file must exist before calling.
        using (var stream = new FileStream(path, FileMode.Open))
        {
            return serializer.Deserialize(stream) as SettingContainerV001;
        }
    }

    public static SettingContainerV001 LoadFromText(string text)
    {
        var serializer = new XmlSerializer(typeof(SettingContainerV001));
        return serializer.Deserialize(new StringReader(text)) as SettingContainerV001;
    }
}

/// <summary>
/// Every public field becomes an XML element, and excludeIDS is written as a list of strings.
/// </summary>
public class SettingPropetryV001
{
    public bool setSoundMusic;
    public bool setSoundEffect;
    public bool handControl;
    public bool mainmenuTutorial;
    public bool gameplayTutorial;
    public int clearStage;
    public List<string> excludeIDS;
    public float controlSensitive;
    public bool login;
    public bool generateNewData;
}
