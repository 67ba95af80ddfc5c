namespace JointItems
{
    /// <summary>
    /// What TowardSupportItem does to its target's rotation: nothing, copy its own, or copy it and
    /// turn it half a turn.
    /// </summary>
    public enum ConnectItemRotaitonOption
    {
        NoEffect,
        CopyRotation,
        InverseRotation
    }
}
