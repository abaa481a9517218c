/*
 * Marker component: Player.JumpCheck allows jumps only from colliders carrying it.
 */
using UnityEngine;

public class jumpPoverxnost : MonoBehaviour
{


}
