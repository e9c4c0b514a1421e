/*
 * Describes one numbered socket and the item id in it. The Item config is resolved once at
 * construction, and an ItemId of 0 or below leaves Item null.
 */
using UnityEngine;

public class HeroGearSocket
{
    public int SocketNo { get; set; }

    public int ItemId { get; set; }

    public Item Item { get; set; }

    public HeroGearSocket(int nSocketNo, int nItemId)
    {
        SocketNo = nSocketNo;
        ItemId = nItemId;

        if (nItemId > 0)
        {
            this.Item = Config.instance.ItemList.Find(a => a.ItemId == nItemId);
        }
    }
}
