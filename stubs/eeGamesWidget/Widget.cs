// Stand-in for eeGames Widget: a stack of widget panels loaded by name from Resources "Widget/<name>".
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    public enum WidgetName { ShopPanle, FirstPuechaseTipPanel }

    // Base of the widget panels; Push adds one to the panel's root when the prefab has none.
    public class Widget : MonoBehaviour
    {
        public WidgetName widgetName;
    }

    public class WidgetManager
    {
        public static WidgetManager Instance { get; } = new WidgetManager();

        readonly List<Widget> stack = new List<Widget>();

        // Open widgets: a destroyed or deactivated one counts as closed.
        public int nowStackSize
        {
            get
            {
                stack.RemoveAll(w => !w || !w.gameObject.activeSelf);
                return stack.Count;
            }
        }

        public void Push(WidgetName name, bool a, bool b, bool c, bool d)
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("Widget/" + name));
            Widget w = go.GetComponent<Widget>();
            if (w == null)
            {
                w = go.AddComponent<Widget>();
            }
            w.widgetName = name;
            stack.Add(w);
        }

        // The newest open widget of that name, or null.
        public Widget GetWidget(WidgetName name)
        {
            return nowStackSize > 0 ? stack.FindLast(w => w.widgetName == name) : null;
        }
    }
}

namespace eeGames.Widget.Settings
{
    internal class Placeholder
    {
    }
}
