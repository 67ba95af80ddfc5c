// Stand-in for the Zallalin SDK's base component: the purchase and rewarded-ad callbacks its subclasses override.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnRewardAdCompleted()
    {
    }
}
