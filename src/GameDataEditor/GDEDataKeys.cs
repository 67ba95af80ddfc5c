namespace GameDataEditor
{
    // Member names are the record keys of the UnlockType and ItemType schemas (GDEItemKeys.cs);
    // callers compare them with a record's Key through ToString().
    public enum GDEUnlockTypeDataKeys
    {
        Coin,
        Dollar,
        WatchAd,
        CoinAndDollar,
        CoinAndAd,
        AdAndDollar,
        Gift
    }

    public enum GDEItemTypeDataKeys
    {
        Vehicle,
        Wheel,
        Paint,
        Scene,
        CashPack,
        Trashmaster
    }
}
