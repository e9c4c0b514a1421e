using UnityEngine;


/// <summary>
/// 어이없게도 유니티 에디터의 쉐이더가 빌드시에 변환 될 쉐이더들과 달라
/// 빌드시 어썰트 오류가 나는 것을 방지하기 위한 스크립트.
/// </summary>
public class EditorShaderFixer : MonoBehaviour
{
	/// <summary>
	/// 에디터의 쉐이더를 게임의 쉐이더로 치환.
	/// </summary>
	/// <param name="obj">치환 할 오브젝트</param>
	public static void FixEditorShader(GameObject obj)
	{

	}
}
