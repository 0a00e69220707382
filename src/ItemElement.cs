using System.Collections.Generic;

[System.Serializable]   // Insp에서 보고 싶을땐 Serialize화 해줘야됨
public class ItemElement
{
	#region - Data -
	public bool used;
	public int ItemId;
	/// <summary> 게임 상에서 표기하는 아이템 이름 </summary>
	public string ItemName = "None";
	/// <summary> 백그라운드에서 사용하는 아이템 이름 </summary>
	public int ItemNameID;

	/// <summary> 아이템 등급 </summary>
	public int ItemGrade = 1;
	public int ItemIcon;
	public int ItemDescID;

	/// <summary>
	/// Both lists start empty rather than null, so a newly created item can be added to or looped
	/// over without a null check.
	/// </summary>
	public List<ItemGetInfo> itemGetInfoList = new List<ItemGetInfo>();
	public List<ItemMakeInfo> itemMakeInfoList = new List<ItemMakeInfo>();

	public eInvenSlot InvenSlot;
	public eItemType ItemType;
	public int Sell;
	public int GetPoint;
	public int Exp;

	public int ItemUseHero;
	public eHeroRace ItemUseRace;
	public eHeroClass ItemUseClass;
	public int BoxID;

	public int Affiliation;
	public int Quality;

	public int Grade;
	public int EquipId;
	#endregion
}
