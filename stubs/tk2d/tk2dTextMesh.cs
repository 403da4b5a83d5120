// Stand-in for tk2d's tk2dTextMesh: a text label with a top (color) and bottom (color2) gradient color.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
    public Color color2 = Color.white;

    // The mesh is rebuilt from text here; this stand-in draws no mesh, text is what it shows.
    public void Commit()
    {
    }
}
