/// <summary>
/// Five toast placements; the values follow declaration order, so Top is zero.
/// </summary>
public enum ToastPosition : int
{	
	Top,
	Center,
	Bottom,
	BattlePower,
	Center2,
}
