/*
 * Shows one randomly chosen package product from the list passed to DisplayPackage, with its image
 * taken from the language-specific bundle and its price shown on the buy button. The Buy and More
 * buttons forward to the SendPurchaseProductBegin and OpenPackageItems events. Buying passes the
 * selected product's ids with product type 2. DisplayPackage must run before Buy is pressed,
 * because BuyPackageProduct reads the list and index it stores.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupPackageControl : MonoBehaviour {
    List<PackageProduct> m_PackageProductList;
    public delegate void SendPurchaseProductBeginDelegate(int productID, int nInAppProductId, int productType);
    public event SendPurchaseProductBeginDelegate SendPurchaseProductBegin;

    public delegate void OpenPackageItemsDelegate();
    public event OpenPackageItemsDelegate OpenPackageItems;

    int m_nSelectedIndex;

	void Start () {
        Button item = transform.Find("ButtonBuy").GetComponent<Button>();
        // Runtime listeners are cleared first so that a click reaches this handler only once.
        item.onClick.RemoveAllListeners();
        item.onClick.AddListener(delegate { BuyPackageProduct(); });

        item = transform.Find("ButtonMore").GetComponent<Button>();
        item.onClick.RemoveAllListeners();
        item.onClick.AddListener(delegate { OpenPackageMore(); });

        transform.Find("ButtonMore/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_025"];
        transform.Find("ButtonClose/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_026"];
	}

    void BuyPackageProduct() {
        SendPurchaseProductBegin(m_PackageProductList[m_nSelectedIndex].ProductId, m_PackageProductList[m_nSelectedIndex].InAppProductId, 2);
    }

    void OpenPackageMore() {
        OpenPackageItems();
    }

    public void DisplayPackage(List<PackageProduct> list) {
        m_PackageProductList = list;
        // Integer Random.Range excludes the maximum, so a 3-item list yields index 0, 1 or 2.
        m_nSelectedIndex = Random.Range(0, m_PackageProductList.Count);

        transform.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_"+ Config.instance.Language, m_PackageProductList[m_nSelectedIndex].ImageName);
        transform.Find("ButtonBuy/Text").GetComponent<Text>().text = m_PackageProductList[m_nSelectedIndex].PriceString;
    }

}
