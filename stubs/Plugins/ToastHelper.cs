// Stand-in for the toast plug-in (ToastPlugin.ToastHelper): prints the toast instead of showing it.
namespace ToastPlugin
{
    public static class ToastHelper
    {
        public static void ShowToast(string text, bool isLong)
        {
            System.Console.WriteLine("[toast] " + text);
        }

        public static void show(string text, bool isLong)
        {
            ShowToast(text, isLong);
        }
    }
}
