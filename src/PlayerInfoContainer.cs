/*
 * Stores an array of PlayerInfoPropetry records as XML under the root
 * "PlayerInfoContainerCollection". Save serializes the container to a file, replacing any existing
 * file. Load and LoadFromText deserialize from a file or a string. Both readers refuse DTDs and
 * resolve no external resources.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

[XmlRoot("PlayerInfoContainerCollection")]
public class PlayerInfoContainer {

	/// <summary>
	/// Produces a wrapper element "PlayerInfoContainer" that holds one "PlayerInfoContainer"
	/// element per record.
	/// </summary>
	[XmlArray("PlayerInfoContainer")]
	[XmlArrayItem("PlayerInfoContainer")]
	public PlayerInfoPropetry[] playerInfoPropetry;

	public void Save(string path)
	{
		var serializer = new XmlSerializer(typeof(PlayerInfoContainer));
		// FileMode.Create truncates an existing file, so every save fully overwrites it.
		using(var stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}

	public static PlayerInfoContainer Load(string path)
	{
		var serializer = new XmlSerializer(typeof(PlayerInfoContainer));
		using(var stream = new FileStream(path, FileMode.Open))
		using(var reader = XmlReader.Create(stream, SafeReaderSettings()))
		{
			return serializer.Deserialize(reader) as PlayerInfoContainer;
		}
	}

	//Loads the xml directly from the given string. Useful in combination with www.text.
	public static PlayerInfoContainer LoadFromText(string text)
	{
		var serializer = new XmlSerializer(typeof(PlayerInfoContainer));
		using(var reader = XmlReader.Create(new StringReader(text), SafeReaderSettings()))
		{
			return serializer.Deserialize(reader) as PlayerInfoContainer;
		}
	}

	private static XmlReaderSettings SafeReaderSettings()
	{
		var settings = new XmlReaderSettings();
		// A document containing a DOCTYPE makes the reader throw XmlException instead of being
		// parsed.
		settings.DtdProcessing = DtdProcessing.Prohibit;
		settings.XmlResolver = null;
		return settings;
	}

}

/// <summary>
/// Record written by XmlSerializer, with each public field becoming a child element of the same
/// name.
/// </summary>
public class PlayerInfoPropetry {
	public int exp, hpPlus, atkPlus, defPlus, haveskillid0, haveskillid1, haveskillid2, haveskillid3, haveitemid0, gold, orb, unlockStage;
	public string language;
	public int[] havecard;
}
