/*
 * A SelectorCondition that adds nothing, so its CullResult leaves the selector's results
 * unchanged.
 */
using UnityEngine;

public class SelectorEditorFlagCondition : SelectorCondition
{


}
