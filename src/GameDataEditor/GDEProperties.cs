/*
 * Declares a read-only view of each saved game-data field, one member per interface, so code can
 * depend on a single field without naming the data class that holds it. A data class lists the
 * interfaces for the fields it carries: GDESceneData takes IGDEPropertyIsunlcok and
 * IGDEPropertyUnLockItem, and GDEUserDataData takes IGDEPropertyMoney. The interfaces expose
 * getters only, except isunlcok. The classes still add public setters of their own, which save
 * each change through GDEDataManager. UnityEngine is imported for the Color type of paintcolor.
 */
using UnityEngine;

namespace GameDataEditor
{
    // One interface per generated field: the field's property, as the data classes declare it.
    public interface IGDEPropertyAddCapacity
    {
        float addCapacity { get; }
    }

    public interface IGDEPropertyAddhandle
    {
        float addhandle { get; }
    }

    public interface IGDEPropertyAddspeed
    {
        float addspeed { get; }
    }

    public interface IGDEPropertyBelongscene
    {
        string belongscene { get; }
    }

    public interface IGDEPropertyBest
    {
        float best { get; }
    }

    public interface IGDEPropertyBounsRatio
    {
        float bounsRatio { get; }
    }

    public interface IGDEPropertyCapacityLevel
    {
        int capacityLevel { get; }
    }

    public interface IGDEPropertyCoin
    {
        int coin { get; }
    }

    public interface IGDEPropertyCurrent_master
    {
        /// <summary>
        /// Field types ending in Data are other records. GDESceneData shows how such a field is
        /// loaded: its entry holds the linked record's key as a string, which is resolved through
        /// GDEDataManager.DataDictionary.
        /// </summary>
        GDETrashmasterData current_master { get; }
    }

    public interface IGDEPropertyFirstPurchaseListOrder
    {
        int firstPurchaseListOrder { get; }
    }

    public interface IGDEPropertyFreeModeRewarRatio
    {
        int freeModeRewarRatio { get; }
    }

    public interface IGDEPropertyFullCapacity
    {
        float fullCapacity { get; }
    }

    public interface IGDEPropertyG1st
    {
        float g1st { get; }
    }

    public interface IGDEPropertyG2st
    {
        float g2st { get; }
    }

    public interface IGDEPropertyG3st
    {
        float g3st { get; }
    }

    public interface IGDEPropertyHandle
    {
        float handle { get; }
    }

    public interface IGDEPropertyHp
    {
        int hp { get; }
    }

    public interface IGDEPropertyIcon
    {
        string icon { get; }
    }

    public interface IGDEPropertyInfo
    {
        string info { get; }
    }

    /// <summary>
    /// This is the only member here with a setter, so a caller holding just this interface can
    /// change the flag. In GDESceneData that setter saves the new value at once and skips the write
    /// when the value is unchanged.
    /// </summary>
    public interface IGDEPropertyIsunlcok
    {
        bool isunlcok { get; set; }
    }

    public interface IGDEPropertyItemType
    {
        GDEItemTypeData itemType { get; }
    }

    public interface IGDEPropertyMaxCapacityLevel
    {
        int maxCapacityLevel { get; }
    }

    public interface IGDEPropertyMaxLevel
    {
        int maxLevel { get; }
    }

    /// <summary>
    /// Read-only here, although GDEUserDataData gives money a public setter. Through this interface
    /// the value can be read but not saved.
    /// </summary>
    public interface IGDEPropertyMoney
    {
        int money { get; }
    }

    public interface IGDEPropertyNowLevel
    {
        int nowLevel { get; }
    }

    public interface IGDEPropertyNowStars
    {
        int nowStars { get; }
    }

    public interface IGDEPropertyNowpaint
    {
        GDEItemData nowpaint { get; }
    }

    public interface IGDEPropertyNowwheel
    {
        GDEItemData nowwheel { get; }
    }

    public interface IGDEPropertyPaintcolor
    {
        Color paintcolor { get; }
    }

    public interface IGDEPropertyPurchaseId
    {
        string purchaseId { get; }
    }

    public interface IGDEPropertyResouce
    {
        string resouce { get; }
    }

    public interface IGDEPropertySpeed
    {
        float speed { get; }
    }

    public interface IGDEPropertyTemp_master
    {
        GDETrashmasterData temp_master { get; }
    }

    public interface IGDEPropertyTemppaint
    {
        GDEItemData temppaint { get; }
    }

    public interface IGDEPropertyTempwheel
    {
        GDEItemData tempwheel { get; }
    }

    /// <summary>
    /// Time starts with a capital T, like TypeName, unlike the other members. An implementing class
    /// must match that casing, since C# member names are case-sensitive.
    /// </summary>
    public interface IGDEPropertyTime
    {
        float Time { get; }
    }

    public interface IGDEPropertyToshow
    {
        string toshow { get; }
    }

    public interface IGDEPropertyTypeName
    {
        string TypeName { get; }
    }

    public interface IGDEPropertyUnLockItem
    {
        GDEUnLockItemData unLockItem { get; }
    }

    public interface IGDEPropertyUnlockType
    {
        GDEUnlockTypeData unlockType { get; }
    }

    public interface IGDEPropertyUpDateMoney
    {
        int upDateMoney { get; }
    }

    public interface IGDEPropertyUsd
    {
        string usd { get; }
    }
}
