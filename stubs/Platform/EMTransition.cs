// Stand-in for the EMTransition screen transition effect: does nothing here.
using UnityEngine;

public class EMTransition : MonoBehaviour
{
}
