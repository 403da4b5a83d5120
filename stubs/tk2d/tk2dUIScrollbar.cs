// Stand-in for tk2d's tk2dUIScrollbar: the scroll bar beside a scrollable area.
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
}
