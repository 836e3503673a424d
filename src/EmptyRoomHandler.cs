/*
 * Declares a Unity component with no fields or behaviour.
 */
using UnityEngine;


public class EmptyRoomHandler : MonoBehaviour{
}
