/*
 * Loads the ItemCard text asset into the static allCardItem list, skipping a first header line. It
 * splits the text into non-empty lines and parses each line's comma fields in column order into a
 * CardItem.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class ItemImportV001 : MonoBehaviour {

	public static List<CardItem> allCardItem = new List<CardItem>();

	public void Initialization() {
		// Once the list is filled, later calls return at once; an empty table would be read again
		// on every call.
		if (allCardItem.Count > 0) {
			return;
		}
		TextAsset cardTable = Resources.Load("ItemCard") as TextAsset;
		string[] lines = cardTable.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++) {
			string[] value = lines[i].Split(',');
			CardItem card = new CardItem();
			card.ItemId = value[0];
			card.HpPlus = int.Parse(value[1], CultureInfo.InvariantCulture);
			card.AtkPlus = int.Parse(value[2], CultureInfo.InvariantCulture);
			card.DefPlus = int.Parse(value[3], CultureInfo.InvariantCulture);
			// Invariant culture keeps '.' as the decimal mark whatever the device locale.
			card.DropRatePlus = float.Parse(value[4], CultureInfo.InvariantCulture);
			card.GoldRatePlus = float.Parse(value[5], CultureInfo.InvariantCulture);
			card.ExpRatePlus = float.Parse(value[6], CultureInfo.InvariantCulture);
			card.CriRatePlus = float.Parse(value[7], CultureInfo.InvariantCulture);
			allCardItem.Add(card);
		}
	}
}
