//全局提示,交给常驻Global对象上的TipUtils显示
public static class MyUIToolTip
{
    public static void Show(string text)
    {
        GlobalController.instance.GetComponentInChildren<TipUtils>().show(text);
    }
}
