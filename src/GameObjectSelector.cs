/*
 * Collects components of a named type from the hierarchies under a list of root transforms into a
 * results list, which other components then filter or act on. SearchType clears the results and
 * refills them from every root, so the list only reflects the most recent search. The GetFilterStr
 * overloads build type filters in the "t:Name" form used by Unity's asset search. The remaining
 * static helpers take per-axis minimums and maximums of vectors, walk up transform parents, and
 * rename objects with a child-count suffix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ExtensityMethodLibrary;
public class GameObjectSelector : MonoBehaviour
{
    
    /// <summary>
    /// GetFilterStr(Type) checks a type's short name against these names and uses that name
    /// directly when it matches.
    /// </summary>
    public enum AssetType
    {
        AnimationClip,
        AudioClip,
        AudioMixer,
        Font,
        GUISkin,
        Material,
        Mesh,
        Model,
        PhysicMaterial,
        Prefab,
        Scene,
        Script,
        Shader,
        Sprite,
        Texture

    }

    /// <summary>
    /// These are the hierarchies that SearchType walks. Reset seeds the list with this object's own
    /// transform.
    /// </summary>
    public List<Transform> roots = new List<Transform>();

    /// <summary>
    /// The name is passed to GetComponentsInChildren(string, bool). The default "Transform" matches
    /// every object under the roots.
    /// </summary>
    public string targetTypeName="Transform";//要搜索的类型名
    public List<Component> results = new List<Component>();//搜索出来的结果


    /// <summary>
    /// When true, GetComponentsInChildren also returns components on inactive objects.
    /// </summary>
    public bool includeInactive = true;
	
	public void Reset()
	{
		// Each call appends, and nothing checks whether the transform is already in the list.
		roots.Add(transform);
	}

    [ContextMenu("SearchType")]
    public void SearchType()
    {
        // A null list returns before Clear, so the results from the previous search stay in place.
        if (roots ==null)
        {
            return;
        }
        results.Clear();
        // Results from each root are appended in turn. If one root lies under another, the same
        // component is added once for each of those roots.
        for (int i = 0; i < roots.Count; i++)
        {
            results.AddRange(roots[i].gameObject.GetComponentsInChildren(targetTypeName, includeInactive));
        }
        
    }

    #region 编辑器相关

    /// <summary>
    /// Forwards to the Type overload, so the special cases there also apply here; for example,
    /// GameObject becomes "t:Prefab ".
    /// </summary>
    public static string GetFilterStr<T>() where T : UnityEngine.Object
    {
        Type type = typeof(T);
        return GetFilterStr(type);

    }

    /// <summary>
    /// Unlike the Type overload, this form adds no trailing space. For example, AssetType.Sprite
    /// gives "t:Sprite".
    /// </summary>
    public static string GetFilterStr(AssetType targetType)
    {

        return "t:" + targetType.ToString();
    }

    public static string GetFilterStr(Type targetType)
    {

        string str = targetType.ToString();
        // Drops everything up to the last dot: "UnityEngine.Audio.AudioMixer" becomes "AudioMixer".
        str = str.Substring(str.LastIndexOf(".") + 1);
        string filter = string.Empty;
        string typeFront = "t:";
        // Known names pass through unchanged: typeof(Texture) gives "t:Texture ". MonoBehaviour
        // and MonoScript map to "t:Script ", GameObject maps to "t:Prefab ", and any other type
        // keeps its short name.
        if (Enum.IsDefined(typeof(AssetType), str))
        {
            filter = typeFront + str;
        }
        else if (str == "MonoBehaviour" || str == "MonoScript")
        {
            filter = typeFront + AssetType.Script;
        }
        else if (str == "GameObject")
        {
            filter = typeFront + AssetType.Prefab;
        }
        else
        {
            filter = typeFront + str;
        }

        // Every result of this overload ends with one space. For example, typeof(Mesh) gives
        // "t:Mesh ".
        return filter + " ";
    }
    #endregion

    #region 补充方法

    /// <summary>
    /// 检查最小值
    /// </summary>
    /// <param name="current"></param>
    /// <param name="min"></param>
    /// <returns></returns>
    public static Vector3 CheckMinPosiiton(Vector3 current, Vector3 min)
    {

        // Each axis is taken independently, so the result can mix axes from both inputs. For
        // example, current (1,5,2) with min (3,0,4) gives (1,0,2).
        min.x = Mathf.Min(current.x, min.x);
        min.y = Mathf.Min(current.y, min.y);
        min.z = Mathf.Min(current.z, min.z);

        return min;
    }

	public static Vector3 CheckMaxPosiiton(Vector3 current, Vector3 max)
	{
		// This mirrors CheckMinPosiiton per axis. For example, current (1,5,2) with max (3,0,4)
		// gives (3,5,4).
		max.x = Mathf.Max(current.x, max.x);
		max.y = Mathf.Max(current.y, max.y);
		max.z = Mathf.Max(current.z, max.z);
		return max;
	}

    /// <summary>
    /// 获取父物体
    /// </summary>
    /// <param name="currentRoot"></param>
    /// <param name="targetChild"></param>
    public static Transform GetRootParent(Transform currentRoot, Transform targetChild)
    {
        // Climbs from currentRoot through its parents until targetChild lies under it; IsChildOf
        // is also true when the two are equal. A null targetChild returns currentRoot unchanged.
        // Running out of parents returns null.
        for (; targetChild != null && currentRoot != null && !targetChild.IsChildOf(currentRoot); )
        {
            currentRoot = currentRoot.parent;
        }
        return currentRoot;
    }

    /// <summary>
    /// 判断列表中是否含有可父物体
    /// </summary>
    /// <param name="list"></param>
    /// <param name="targetTransform"></param>
    /// <returns></returns>
    public static bool IsParentContain(List<Transform> list, Transform targetTransform)
    {
        // Recursively checks the transform and then each of its ancestors in turn. It is true when
        // the list holds any of them, and a null transform gives false.
        bool contains = false;
        if (targetTransform != null)
        {
            if (list.Contains(targetTransform))
                contains = true;
            if (!contains)
                contains = IsParentContain(list, targetTransform.parent);
        }
        return contains;
    }



    /// <summary>
    /// Replaces an existing ":number" suffix, or appends a new one, holding the current child
    /// count. For example, "Arm" with 12 children becomes "Arm:12", and "Arm:3" with 5 children
    /// becomes "Arm:5".
    /// </summary>
    public static void RenameWithChildCount(GameObject targetGameObject)
    {
        string str = targetGameObject.name;
        int index = indexOfCountId(str);
        // The "D" width equals the count's own digit count, so 7 is written as "7" with no leading
        // zeros.
        int charCount = targetGameObject.transform.childCount.ToString().Length;
        if (index != -1)
        {
            str = str.Substring(0, index) + (":" + targetGameObject.transform.childCount.ToString("D" + charCount.ToString()));
        }
        else
        {
            str = str + (":" + targetGameObject.transform.childCount.ToString("D" + charCount.ToString()));

        }
        targetGameObject.name = str;
    }

    /// <summary>
    /// 获取计数的标记
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int indexOfCountId(string str)
    {
        int index = -1;
        int count;
        // The loop scans every colon from the end and has no break, so it returns the leftmost
        // colon whose remaining text parses as an int. For "a:1:2", position 3 matches first, then
        // "1:2" fails at position 1, so the result is 3. No match returns -1.
        for (int i = str.Length - 1; i >= 0; i--)
        {
            // A colon in the last position is skipped because nothing follows it. int.TryParse
            // also accepts a sign, so "a:-5" gives 1.
            if (str[i] == ':'&&(i+1<str.Length))
            {
                if (int.TryParse(str.Substring(i + 1),out count))
                {
                    index = i;
                }
            }
        }

        return index;
    }

    /// <summary>
    /// 获取子物体的第一个或者最后一个
    /// </summary>
    /// <param name="root"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static GameObject FirstOrLastChildren(Transform root, int index)
    {
        // An object with no children returns null for any index.
        if (root.childCount<1)
        {
            return null;
        }
        // Even indexes pick the first child and odd indexes pick the last. In C#, -1 % 2 is -1, so
        // -1 also picks the last child.
        if (index % 2 == 0)
        {
            return root.GetChild(0).gameObject;
        }
        else {
            return root.GetChild(root.childCount - 1).gameObject;
        }
    }
    /// <summary>
    /// 设置父物体
    /// </summary>
    /// <param name="targetParent"></param>
    public static void SetParent(Transform current, Transform targetParent) {
        // Transform.SetParent(Transform) keeps the object's world position by default.
        current.SetParent(targetParent);
    }

    #endregion
}
