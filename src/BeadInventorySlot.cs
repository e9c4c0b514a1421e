/// <summary>
/// Pairs a slot number with a HeroBead; afterwards only SlotNo can change, via SetSlotNo.
/// </summary>
public class BeadInventorySlot {
    public BeadInventorySlot(int nSlotNo, HeroBead heroBead) {
        this.SlotNo = nSlotNo;
        this.HeroBead = heroBead;
    }

    public int SlotNo { get; private set; }

    public HeroBead HeroBead { get; private set; }

    public void SetSlotNo(int nSlotNo) {
        this.SlotNo = nSlotNo;
    }
}
