/// <summary>
/// The truck's action state, also used as the camera-view request. None and NoAction are one value:
/// the truck resets the camera with None and CarParkGameRule tests NoAction.
/// </summary>
public enum ActionFlags
{
    None = 0,
    NoAction = None,
    CollectTrashAction,
    ClearTrashAction
}
