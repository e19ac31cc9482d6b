// Stand-in for the Outline asset script, a renderer effect that draws a coloured outline around an
// object: it keeps the mode and colour and prints the outline a player would see.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public enum Mode { OutlineVisible, OutlineHidden }

    Mode mode = Mode.OutlineVisible;
    Color color = Color.white;

    public Mode OutlineMode { get => mode; set { mode = value; Show(); } }
    public Color OutlineColor { get => color; set { color = value; Show(); } }

    internal override void Show() =>
        Engine.Show(this, $"{gameObject.name} outline: {(enabled && mode == Mode.OutlineVisible ? color.ToString() : "none")}");
}
