namespace ClientCommon.MailData
{
	/// <summary>What a mail attachment holds (its type): a gear or counted items, as in an inventory slot.</summary>
	public enum MailAttachmentType
	{
		HeroGear = InventoryItemType.Gear,
		HeroItem = InventoryItemType.Item,
	}
}
