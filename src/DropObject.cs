/// <summary>
/// Copies a dropped object's id, owner, item, type, gold, and equipment gear and grade out of the
/// PDDropObject packet data into public fields that can be changed freely.
/// </summary>
public class DropObject{
    
    public long id;
    public int ownerId;
    public int itemId;
    public int type;
    public int gold;
    public int eq_gearId;
    public int eq_grade;

    public DropObject(ClientCommon.PacketData.PDDropObject dropObject){

        this.eq_gearId = dropObject.eq_gearId;
        this.eq_grade = dropObject.eq_grade;
        this.gold = dropObject.gold;
        this.id = dropObject.id;
        this.itemId = dropObject.itemId;
        this.ownerId = dropObject.ownerId;
        this.type = dropObject.type;

    }

}
