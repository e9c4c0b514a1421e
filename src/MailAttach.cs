/// <summary>
/// An item attached to mail, with its type and count.
/// </summary>
public class MailAttach
{
    public MailAttach(int _itemType, CItem _attachItem, int _Count)
    {
        ItemType = _itemType;
        AttachItem = _attachItem;
        Count = _Count;
    }

    public int ItemType { get; private set; }
    public CItem AttachItem { get; private set; }
    public int Count { get; private set; }

    /// <summary>
    /// What the attachment holds (ItemType), as the mail's attachment type.
    /// </summary>
    public enum AttachItemType
    {
        GEAR_ITEM = ClientCommon.MailData.MailAttachmentType.HeroGear,
        ITEM = ClientCommon.MailData.MailAttachmentType.HeroItem,
    }
}
