/*
 * Maps numeric color types and quest grades to fixed RGBA colors, either as Color32 values or as
 * Unity rich-text color tags around a string, and maps a few hex codes back to Color32. All
 * methods are static, so callers use them without an instance. Each method is a separate switch
 * over literal cases with no shared state, so one color has to be kept in step by hand across
 * methods; for example type 6, grade 2 and the code "#74E521FF" all give (116, 229, 33, 255).
 * Unmatched input falls to each method's own default: white for GetColor32 and GetGradeColor32, an
 * all-zero Color32 for HexColorToColor32, and string.Empty for the string methods.
 */
using System.Collections.Generic;

using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 색상 변환에 관련된 유틸성 메서드.
/// </summary>
public class ColorUtility : MonoBehaviour
{
    /// <summary>
    /// Named type numbers for the other methods: White (1) and Yellow (5) select the
    /// (255,255,255,255) and (255,213,44,255) cases in GetColor32.
    /// </summary>
    public static class ColorOrder
    {
        public const int White = 1;
        public const int Yellow = 5;
    }

    private static Dictionary<string, int> colorCodes;

    /// <summary>
    /// 헥사 색상 코드를 유니티에서 사용 할 수 있는 Color32로 변환하여 반환함.
    /// <param name="sHexColor"> 헥사 색상 코드-> "#FFFFFFFF" </param>
    /// <return> Color32</return>
    /// </summary>
    public static Color32 HexColorToColor32(string sHexColor)
    {
        // Starts as default Color32 with all four bytes zero, so a code that matches no case
        // returns fully transparent black rather than white.
        Color32 color32 = new Color32();

        // Takes the first '#' followed by letters, digits or underscores, so
        // "<color=#FFD52CFF>Gold" yields "#FFD52CFF" because '>' ends the match; a null argument
        // makes Regex.Match throw.
        string pattern = @"#\w+";
        Match match = Regex.Match(sHexColor, pattern);

        // Comparison is exact and case-sensitive, so "#ffd52cff", or a code without alpha such as
        // "#FFD52C", matches no case.
        switch (match.Value)
        {
            case "#FFFFFFFF":
                color32 = new Color32(255, 255, 255, 255);
                break;
            case "#DBA771FF":
                color32 = new Color32(219, 167, 113, 255);
                break;
            case "#FFD52CFF":
                color32 = new Color32(255, 213, 44, 255);
                break;
            case "#74E521FF":
                color32 = new Color32(116, 229, 33, 255);
                break;
            case "#FC29FFFF":
                color32 = new Color32(252, 41, 255, 255);
                break;
            case "#FF0000FF":
                color32 = new Color32(255, 0, 0, 255);
                break;
            case "#10D5FFFF":
                color32 = new Color32(16, 213, 255, 255);
                break;
            case "#FF7200FF":
                color32 = new Color32(255, 114, 0, 255);
                break;
            case "#FF64B8FF":
                color32 = new Color32(255, 100, 184, 255);
                break;
        }

        return color32;
    }

    /// <summary>
    /// Looks up a Color32 by color type and RGBA bytes, not by hex string.
    /// </summary>
    public static Color32 GetColor32(int nColorType)
    {
        // Starting from white means an unknown type, such as 0 or 2, returns the same value as
        // case 1.
        Color32 color32 = new Color32(255, 255, 255, 255);

        switch (nColorType)
        {
            case 1:
                color32 = new Color32(255, 255, 255, 255);
                break;
            case 4:
                color32 = new Color32(219, 167, 113, 255);
                break;
            case 5:
                color32 = new Color32(255, 213, 44, 255);
                break;
            case 6:
                color32 = new Color32(116, 229, 33, 255);
                break;
            case 7:
                color32 = new Color32(252, 41, 255, 255);
                break;
            case 8:
                color32 = new Color32(255, 0, 0, 255);
                break;
            case 9:
                color32 = new Color32(16, 213, 255, 255);
                break;
            case 10:
                color32 = new Color32(255, 114, 0, 255);
                break;
            case 17:
                color32 = new Color32(255, 100, 184, 255);
                break;
            case 18:
                color32 = new Color32(0, 255, 191, 255);
                break;
        }

        return color32;
    }

    /// <summary>
    /// 색상 타입과 글자를 입력하면 색상이 삽입된 문자열로 반환.
    /// </summary>
    /// <param name="nColorType">색상 타입</param>
    /// <param name="sContents">문자열</param>
    /// <returns> 색상값이 포함된 문자열</returns>
    public static string CoverColorToString(int nColorType, string sContents)
    {
        // Wraps the contents in a Unity rich-text <color=#RRGGBBAA> tag. A type without a case
        // here, such as 7 or 18, returns string.Empty, which drops the contents entirely.
        string sColor = string.Empty;

        switch (nColorType)
        {
            case 1:
                sColor = @"<color=#FFFFFFFF>" + sContents + "</color>";
                break;
            case 4:
                sColor = @"<color=#DBA771FF>" + sContents + "</color>";
                break;
            case 5:
                sColor = @"<color=#FFD52CFF>" + sContents + "</color>";
                break;
            case 6:
                sColor = @"<color=#74E521FF>" + sContents + "</color>";
                break;
            case 8:
                sColor = @"<color=#FF0000FF>" + sContents + "</color>";
                break;
            case 9:
                sColor = @"<color=#10D5FFFF>" + sContents + "</color>";
                break;
            case 10:
                sColor = @"<color=#FF7200FF>" + sContents + "</color>";
                break;
            case 17:
                sColor = @"<color=#FF64B8FF>" + sContents + "</color>";
                break;
        }

        return sColor;
    }

    /// <summary>
    /// 등급 타입과 글자를 입력하면 색상이 삽입된 문자열로 반환.
    /// </summary>
    /// <param name="nGrade">의뢰서 퀘스트 등급</param>
    /// <param name="sContents">문자열</param>
    /// <returns> 색상값이 포함된 문자열</returns>
    public static string CoverColorToStringByGrade(int nGrade, string sContents)
    {
        // Grades 1 to 4 use the same codes as types 1, 6 and 9 and the "#FC29FFFF" color. Any
        // other grade returns string.Empty rather than the plain contents.
        string sColor = string.Empty;
        switch (nGrade)
        {
            case 1:
                sColor = @"<color=#FFFFFFFF>" + sContents + "</color>";
                break;
            case 2:
                sColor = @"<color=#74E521FF>" + sContents + "</color>";
                break;
            case 3:
                sColor = @"<color=#10D5FFFF>" + sContents + "</color>";
                break;
            case 4:
                sColor = @"<color=#FC29FFFF>" + sContents + "</color>";
                break;
        }

        return sColor;
    }

    /// <summary>
    /// 색상 타입을 입력하면, 색상을 Hex 문자열로 반환.
    /// </summary>
    /// <param name="nColorType">색상 타입</param>
    public static string GetHexColor(int nColorType)
    {
        // Returns the code with no leading '#' and only for types 4, 6, 8 and 9. Other types
        // return string.Empty, so callers that build a tag must add the '#' themselves.
        string sColor = string.Empty;

        switch (nColorType)
        {
            case 4:
                sColor = "DBA771FF";
                break;
            case 6:
                sColor = "74E521FF";
                break;
            case 8:
                sColor = "FF0000FF";
                break;
            case 9:
                sColor = "10D5E1FF";
                break;
        }

        return sColor;
    }

    /// <summary>
    /// 등급 타입을 번호로 입려하면 Color32로 반환.
    /// </summary>
    /// <param name="nGrade">의뢰서 퀘스트 등급</param>
    /// <returns></returns>
    public static Color32 GetGradeColor32(int nGrade)
    {
        // Color32 counterpart of CoverColorToStringByGrade. Unknown grades fall back to white
        // instead of an empty value; grade 5 gives (255,255,255,255).
        Color32 color32 = new Color32(255, 255, 255, 255);

        switch (nGrade)
        {
            case 1:
                color32 = new Color32(255, 255, 255, 255);
                break;
            case 2:
                color32 = new Color32(116, 229, 33, 255);
                break;
            case 3:
                color32 = new Color32(16, 213, 255, 255);
                break;
            case 4:
                color32 = new Color32(252, 41, 255, 255);
                break;
        }

        return color32;
    }


}
