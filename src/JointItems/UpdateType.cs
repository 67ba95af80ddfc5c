namespace JointItems
{
    /// <summary>
    /// How a JointItem steps: Time.deltaTime in Update, unscaled time in Update, or the fixed step in
    /// FixedUpdate.
    /// </summary>
    public enum UpdateType
    {
        Normal,
        IgnoreTimeScale,
        Fixed
    }
}
