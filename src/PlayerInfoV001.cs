/*
 * Derives the player's level and stats from experience and owned cards. GetAllCardStatus adds up
 * the bonuses of every card whose count in haveCard is positive into allcardStatus. It matches
 * haveCard positions to ItemImportV001.allCardItem positions. RefreshValue turns exp into a level
 * and adds those card totals to level-based base stats, so it must run after GetAllCardStatus for
 * card bonuses to apply.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoV001 : MonoBehaviour {

	public int exp, unlockStage, hpPlus, atkPlus, defPlus, gold, orb;
	public int[] skillLevel, haveItemID, haveCard;
	public string language;

	public int lv, remainingExp, nextLv, hp, atk, def;
	public float crirate, droprate, exprate, goldrate;
	public int sum;

	public ItemImportV001 itemImport;

	public struct CardStruct
	{
		public int hp, atk, def;
		public float dropRate, goldRate, expRate, criRate;
	};

	/// <summary>
	/// Running totals of card bonuses; reset in GetAllCardStatus and read by RefreshValue.
	/// </summary>
	CardStruct allcardStatus = new CardStruct();
	List<string> onInventoryNow = new List<string>();

	/// <summary>
	/// Returns false and records the ID the first time it is seen, and true on every later call
	/// until GetAllCardStatus clears the list.
	/// </summary>
	private bool IsDuplicate(string id)
	{
		bool statusDuplicate = false;
		for(int i = 0; i < onInventoryNow.Count; i++)
        {
			if(id == onInventoryNow[i])
            {
				statusDuplicate = true;
            }
		}

        if (!statusDuplicate)
        {
            onInventoryNow.Add(id);
        }

		return statusDuplicate;
	}

	/// <summary>
	/// Linear search that returns the last matching index, or -1 when no card has that ID.
	/// </summary>
	private int GetIndex(string search)
	{
		int buffIndex = -1;
		for(int i = 0; i < ItemImportV001.allCardItem.Count; i++)
		{
			if(search == ItemImportV001.allCardItem[i].ItemId)
			{
				buffIndex = i;
			}
		}
		return buffIndex;
	}

	private CardStruct LoadCardStatus(string id)
	{
		CardStruct cardStatus = new CardStruct ();
		// An unknown ID gives -1 here, and the indexing below then throws an out-of-range
		// exception.
		int searchIndex = GetIndex (id);

		cardStatus.hp = ItemImportV001.allCardItem [searchIndex].HpPlus;
		cardStatus.atk = ItemImportV001.allCardItem [searchIndex].AtkPlus;
		cardStatus.def = ItemImportV001.allCardItem [searchIndex].DefPlus;
		cardStatus.dropRate = ItemImportV001.allCardItem [searchIndex].DropRatePlus;
		cardStatus.goldRate = ItemImportV001.allCardItem [searchIndex].GoldRatePlus;
		cardStatus.expRate = ItemImportV001.allCardItem [searchIndex].ExpRatePlus;
		cardStatus.criRate = ItemImportV001.allCardItem [searchIndex].CriRatePlus;

		return cardStatus;
	}

	/// <summary>
	/// Looks up by position, so index i must be valid in allCardItem.
	/// </summary>
	private CardStruct LoadCardStatus(int index)
	{
		CardStruct cardStatus = new CardStruct ();

		cardStatus.hp = ItemImportV001.allCardItem [index].HpPlus;
		cardStatus.atk = ItemImportV001.allCardItem [index].AtkPlus;
		cardStatus.def = ItemImportV001.allCardItem [index].DefPlus;
		cardStatus.dropRate = ItemImportV001.allCardItem [index].DropRatePlus;
		cardStatus.goldRate = ItemImportV001.allCardItem [index].GoldRatePlus;
		cardStatus.expRate = ItemImportV001.allCardItem [index].ExpRatePlus;
		cardStatus.criRate = ItemImportV001.allCardItem [index].CriRatePlus;

		return cardStatus;
	}

	public void GetAllCardStatus()
	{
		// Calls itemImport.Initialization before allCardItem is read below.
		itemImport.Initialization();

		onInventoryNow.Clear ();
		allcardStatus = new CardStruct();

		// Position i in haveCard stands for allCardItem[i]; only positive counts contribute, and
		// each owned card counts once regardless of its count.
		for (int i = 0; i < haveCard.Length; i++) {
			if (haveCard [i] > 0) {
				CardStruct cardStatus = LoadCardStatus(i);

				allcardStatus.hp += cardStatus.hp;
				allcardStatus.atk += cardStatus.atk;
				allcardStatus.def += cardStatus.def;
				allcardStatus.dropRate += cardStatus.dropRate;
				allcardStatus.goldRate += cardStatus.goldRate;
				allcardStatus.expRate += cardStatus.expRate;
				allcardStatus.criRate += cardStatus.criRate;
			}
		}
	}

	public void RefreshValue () {
	
		// In test mode, lv and the exp fields keep whatever values they already hold.
		if (!SystemSetingV001.testMode) {
			lv = 0 + 1;
			nextLv = 1100;
			sum = nextLv;
			remainingExp = 0;

			int buffExp = exp;
			// The first level costs 1100; after each level-up the cost becomes 1000 + 100·lv². For
			// example, exp 2500 goes to lv 2 (1400 left), then lv 3 (0 left, next cost 1900),
			// giving sum 4400 and remainingExp 0.
			while (buffExp - nextLv >= 0) {
				lv++;
				buffExp -= nextLv;
				nextLv = 1000 + Mathf.FloorToInt(lv * 200 * (lv * 0.5f));
				sum += nextLv;
			}
			remainingExp = 0 + buffExp;
		}

		// Base stats grow linearly with level. At lv 3 with no cards, hp is 150, atk 81 and def
		// 19.
		hp = 90 + 20 * lv + allcardStatus.hp;
		atk = 60 + 7 * lv + allcardStatus.atk;
		def = 10 + 3 * lv + allcardStatus.def;

		crirate = 15 + allcardStatus.criRate;
		droprate = 0 + allcardStatus.dropRate;
		exprate = 0 + allcardStatus.expRate;
		goldrate = 0 + allcardStatus.goldRate;  
	}
}
