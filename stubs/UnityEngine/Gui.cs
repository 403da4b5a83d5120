// Stand-in for Unity's immediate-mode GUI in OnGUI: Host.Press and Host.Type act as the player, labels go to Host.GuiLabels.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text) { Host.GuiLabels.Add(text); }
        public static bool Button(string text) { return Host.Pressed(text); }
        public static string TextField(string text) { return Host.sTyped ?? text; }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) { return Host.Pressed(text); }
    }
}
