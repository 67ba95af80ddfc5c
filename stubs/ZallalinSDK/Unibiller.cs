// Stand-in for the Unibill billing events used with the Zallalin SDK, and the empty Purchasing namespace.
using System;

public class PurchaseEvent
{
}

public static class Unibiller
{
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

    internal static void RaisePurchaseComplete(PurchaseEvent e)
    {
        // Handlers of destroyed objects (gone with their scene or a restart) are skipped.
        foreach (Delegate d in onPurchaseCompleteEvent?.GetInvocationList() ?? new Delegate[0])
        {
            if (!(d.Target is UnityEngine.Object o) || o)
            {
                ((Action<PurchaseEvent>)d)(e);
            }
        }
    }
}

namespace Purchasing
{
    internal static class PurchasingPlaceholder
    {
    }
}
