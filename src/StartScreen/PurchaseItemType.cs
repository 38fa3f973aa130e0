namespace Storage
{
    /// <summary>
    /// What a store item gives. MUDRA: coins ("mudra" in this game).
    /// </summary>
    public enum PurchaseItemType
    {
        MUDRA
    }
}
