/*
 * An item entry used as a CItem. Its Item config is looked up from ItemId on every read and is
 * null when nothing matches.
 */
using UnityEngine;

public class HeroItem : CItem
{
    #region Properties

    public int    ItemId    { get; set; }
    public bool   Owned     { get; set; }
    #endregion

    #region Constructors

    public HeroItem()
    {
    }

    public Item Item
    {
        get
        {
            return Config.instance.ItemList.Find(a => a.ItemId == ItemId);
        }
    }
    #endregion
}
