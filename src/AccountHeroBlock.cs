/*
 * Holds one block record for an account hero and turns its two timestamp strings into DateTime
 * values.
 */
using System;

public class AccountHeroBlock
{
    public int AccountHeroId { get; private set; }                         
    public string Reason { get; private set; }                             
    public int Type { get; private set; }                                  
    public DateTime BlockTime { get; private set; }                        
    public DateTime RegTime { get; private set; }                          

    public AccountHeroBlock(int nAccountHeroId, string sReason, int nType, string sBlockTime, string sRegTime)
    {
        AccountHeroId = nAccountHeroId;
        Reason = sReason;
        Type = nType;
        // ParseExact needs text in exactly this pattern, ending with an offset such as +09:00, and
        // throws FormatException otherwise; .DateTime then keeps the clock time as written and
        // drops the offset.
        BlockTime = DateTimeOffset.ParseExact(sBlockTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RegTime = DateTimeOffset.ParseExact(sRegTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
    }
}
