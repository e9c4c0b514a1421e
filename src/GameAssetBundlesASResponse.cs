/*
 * Turns the auth server's gameAssetBundles list into download entries. Every common bundle is
 * kept; of the non-common bundles, only the one named res_ plus the current Config language is
 * kept.
 */
using System.Collections.Generic;
using LitJson;
using System;
using System.Linq;

/// <summary>
/// Game쪽 AssetBundles AS 응답.
/// </summary>
public class GameAssetBundlesASResponse : AuthServerResponse {
    /// <summary>
    /// 생성자.
    /// </summary>
    public GameAssetBundlesASResponse() {
        AssetBundleList = new List<string>();
    }

    public List<string> AssetBundleList;

    /// <summary>
    /// 응답 본문을 해석 (오버라이드 필수)
    /// </summary>
    protected override void HandleBody() {
        base.HandleBody();

        int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
        if (r == 0) {
            JsonData assetBundles = LitJsonUtil.GetArrayProperty(m_joContent, "gameAssetBundles");
            foreach (JsonData one in assetBundles.Cast<JsonData>()) {
                bool isCommon = LitJsonUtil.GetBooleanProperty(one, "isCommon");

                String fileName = LitJsonUtil.GetStringProperty(one, "fileName");
                if (isCommon) {
                    // Entry format is Android/, then the file name between backticks, then
                    // android_ver. For example, fileName base with version 3 gives
                    // Android/`base`3.
                    AssetBundleList.Add("Android/`" + fileName + "`" + LitJsonUtil.GetIntProperty(one, "android_ver"));
                }
                else {
                    // CompareTo returning 0 means an exact, case-sensitive match, so with Language
                    // X only res_X passes.
                    if (fileName.CompareTo("res_" + Config.instance.Language) == 0) {
                        AssetBundleList.Add("Android/`" + fileName + "`" + LitJsonUtil.GetIntProperty(one, "android_ver"));
                    }
                }
            }
        }
    }
}
