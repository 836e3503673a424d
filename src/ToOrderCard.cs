/*
 * Declares an empty component with no fields or methods of its own.
 */
using UnityEngine;
using P31RestKit;
using App42PHPHelper;

public class ToOrderCard : MonoBehaviour
{
}
