using System;
using Storage;

/// <summary>
/// One item of the coin store, set in Purchaser's inspector: the store's product id, what it
/// gives, the coins credited (m_UiValue) and the price text shown (m_UiValueReals).
/// </summary>
[Serializable]
public class PurchaseItem
{
    public string m_ProductId;
    public PurchaseItemType m_ItemType = PurchaseItemType.MUDRA;
    public int m_UiValue;
    public string m_UiValueReals;
}
