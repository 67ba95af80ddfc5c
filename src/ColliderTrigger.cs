/*
 * Invokes an inspector-assigned UnityEvent when a collider enters or leaves this object's trigger.
 * Both events run only for colliders whose GameObject name contains specialKeyWord (any name when
 * it is empty) and whose layer is set in triggerLayers. Entry and exit share the same filter.
 */
using UnityEngine;
using UnityEngine.Events;

public class ColliderTrigger : MonoBehaviour {
	//专属标记
    public string specialKeyWord;
	//触发器指定图层
    public LayerMask triggerLayers;
	//进入触发时间
    public UnityEvent triggerEnterEvent;
	//离开触发器事件
	public UnityEvent triggerExitEvent;

    #region 主要的碰撞器响应停靠区域
	#region 碰撞触发器触发区域
    private void OnTriggerEnter(Collider other)
	//当碰撞发生时
    {
        if (CheckTriggerCondition(other) && triggerEnterEvent != null)
		//如果碰撞条件返回true，且碰撞触发器触发事件存在
        {
            triggerEnterEvent.Invoke();
			//回调碰撞触发器触发事件
        }
    }

	private void OnTriggerExit(Collider other)
	//当碰撞离开时
	{
		if (CheckTriggerCondition(other) && triggerExitEvent != null)
		//如果碰撞条件返回true，且碰撞触发器离开事件存在
		{
			triggerExitEvent.Invoke();
			//回调碰撞触发器离开事件
		}

	}
	#endregion

	#region 对象碰撞触发器触发条件
	bool CheckTriggerCondition(Collider other)
	{
		bool isSatified = false;
		//碰撞条件是否满足，默认为false
		if (string.IsNullOrEmpty(specialKeyWord) || other.gameObject.name.Contains(specialKeyWord))
		//如果专属标记为空，或者包含这个专属标记的名字
		{
			// The layer index becomes a one-bit mask. Layer 8 gives 1 << 8 = 256, which passes
			// only if bit 8 is set in triggerLayers. An empty mask (0) rejects every collider.
			if (((1 << other.gameObject.layer) & triggerLayers.value) != 0)
			//如果对象图层包含在指定触发图层中
			{
				isSatified = true;
				//则碰撞条件满足，设置碰撞条件为true
			}
		}
		return isSatified;
		//返回结果是否满足
	}
	#endregion
	#endregion
}
