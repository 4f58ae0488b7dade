using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// A widget: a panel that the WidgetManager stacks.
    /// </summary>
    public class Widget : MonoBehaviour
    {
        public WidgetName widgetName;

        /// <summary>
        /// Registers a widget placed in a scene; pushed widgets are registered by the manager.
        /// </summary>
        protected virtual void Awake()
        {
            wSingleton<WidgetManager>.Instance.Add(this);
        }

        /// <summary>
        /// Takes the widget off the manager, as it is destroyed.
        /// </summary>
        protected void DestroyWidget()
        {
            wSingleton<WidgetManager>.Instance.Remove(this);
        }
    }
}
