/// <summary>
/// Clear, fail and abandon each receive an untyped body that implementers must cast.
/// </summary>
public interface IDungeonUI
{
	void AdaptDisplay();

	void DisplayDungeonClear(object eventBody);	//던전 클리어

	void DisplayDungeonFail(object eventBody);	//던전 실패

	void UpdateDungeonAbandon(object responseBody);	//던전 포기

	void LoadControllerEvent();
}
