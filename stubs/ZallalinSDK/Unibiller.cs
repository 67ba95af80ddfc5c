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
        onPurchaseCompleteEvent?.Invoke(e);
    }
}

namespace Purchasing
{
    internal static class PurchasingPlaceholder
    {
    }
}
