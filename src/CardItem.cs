/// <summary>
/// The bonus stats of one card, filled from the ItemCard table by ItemImportV001.
/// </summary>
[System.Serializable]
public class CardItem {
	public string ItemId;
	public int HpPlus, AtkPlus, DefPlus;
	public float DropRatePlus, GoldRatePlus, ExpRatePlus, CriRatePlus;
}
