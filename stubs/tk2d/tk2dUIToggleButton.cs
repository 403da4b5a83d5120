// Stand-in for tk2d's tk2dUIToggleButton: an on/off button.
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
    public bool IsOn;
}
