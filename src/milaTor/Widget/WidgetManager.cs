using UnityEngine;
using System.Collections.Generic;

namespace milaTor.Widget
{
    /// <summary>
    /// The widgets' names; each is also the name of the resource the widget is made from.
    /// </summary>
    public enum WidgetName
    {
        RemoveAdTipPanel,
    }

    /// <summary>
    /// The stack of open widgets; the top one is the last pushed.
    /// </summary>
    public class WidgetManager : MonoBehaviour
    {
        private readonly List<Widget> widgets = new List<Widget>();

        /// <summary>
        /// Makes the widget from the resource of that name and puts it on top. The callers' display
        /// flags are taken as they pass them; this stack has no use for them.
        /// </summary>
        public void Push(WidgetName name, params bool[] flags)
        {
            Widget widget = ((GameObject)Instantiate(Resources.Load(name.ToString()))).GetComponent<Widget>();
            widget.widgetName = name;
            Add(widget);
        }

        public Widget GetWidget(WidgetName name)
        {
            return widgets.FindLast(widget => widget.widgetName == name);
        }

        /// <summary>
        /// Closes the top widget.
        /// </summary>
        public void Pop()
        {
            Widget top = widgets[widgets.Count - 1];
            widgets.Remove(top);
            Destroy(top.gameObject);
        }

        public void Add(Widget widget)
        {
            if (!widgets.Contains(widget))
            {
                widgets.Add(widget);
            }
        }

        public void Remove(Widget widget)
        {
            widgets.Remove(widget);
        }
    }
}
