/// <summary>
/// Zero means no result; purchase outcomes take 1 to 3.
/// </summary>
public enum ReturnValue
{
	None = 0,
	Purchase_Complete = 1,
	Purchase_Cancel = 2,
	Purchase_Fail = 3,
	Error_InventoryIsFull = 4,	//장비함이 가득 찼음
}
