/// <summary>
/// Attribute buff holding an attribute id, a value and an end time, with its display name copied
/// from the matching Attr.
/// </summary>
public class BaseBuff {
    /**
         * @brief BaseBuff constructor
         * 
         * @param nAttrId - attribute id
         * @param fValue - value
         * @param fEndTime - end time
         */
    public BaseBuff(int nAttrId, float fValue, float fEndTime = 0) {
        this.AttrId = nAttrId;
        this.Value = fValue;

        // Name is copied once here; if no Attr has this id, Name becomes an empty string.
        Attr attr = Config.instance.AttrList.Find(a => a.AttrId == nAttrId);
        if (attr != null) {
            this.Name = attr.Name;
        } else {
            this.Name = string.Empty;
        }

        this.EndTime = fEndTime;
    }

    public int AttrId { get; private set; }

    public float Value { get; private set; }

    public string Name { get; private set; }

    public float EndTime { get; private set; }

    public void SetEndTime(float fEndTime) {
        this.EndTime = fEndTime;
    }

    /// <summary>
    /// Updates the value and end time together, unlike SetEndTime.
    /// </summary>
    public void SetValue(float fValue, float fEndTime) {
        this.Value = fValue;
        this.EndTime = fEndTime;
    }
}
