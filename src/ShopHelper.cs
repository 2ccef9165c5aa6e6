using System.Collections.Generic;
using UnityEngine;

public enum ShopProductType
{
    Gun
}

public static class ShopHelper
{
    private static readonly Dictionary<int, int> goldPrices = new Dictionary<int, int> { { 201, 300 }, { 202, 800 } };

    /// <summary>
    /// The products that ShopScreen shows.
    /// </summary>
    public static ShopProductType productType;

    public static void OpenShop(ShopProductType type)
    {
        productType = type;
        SceneTools.LoadScene("ShopScreen");
    }

    /// <summary>
    /// Takes the gold and adds the quantity to what the player owns, only when the gold covers it.
    /// </summary>
    public static bool BuyProductByGold(int productId, int quantity)
    {
        var price = goldPrices[productId] * quantity;
        var gold = PlayerPrefs.GetInt("gold", 0);
        if (gold < price) return false;
        PlayerPrefs.SetInt("gold", gold - price);
        PlayerPrefs.SetInt("product_" + productId, PlayerPrefs.GetInt("product_" + productId, 0) + quantity);
        return true;
    }
}
