// Stand-in for the widget plug-in: keeps the stack of pushed widgets.
using System.Collections.Generic;

namespace eeGames.Widget
{
    public enum WidgetName
    {
        ShopPanle
    }

    public static class wSingleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }

    public class WidgetManager
    {
        public readonly Stack<WidgetName> pushed = new Stack<WidgetName>();

        public void Push(WidgetName name)
        {
            pushed.Push(name);
        }
    }
}
