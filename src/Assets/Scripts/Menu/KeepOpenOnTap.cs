using UnityEngine;

// marks the part of a menu that a tap may land on without closing the menu (CloseOnTapAway)
public class KeepOpenOnTap : MonoBehaviour
{
}
