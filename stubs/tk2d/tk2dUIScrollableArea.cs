// Stand-in for tk2d's tk2dUIScrollableArea: scrolls its content container over ContentLength units.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    public GameObject contentContainer;
    public float ContentLength;
}
