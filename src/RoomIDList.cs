/*
 * Holds a list of room ID strings and exposes the most recently awakened instance through
 * Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class RoomIDList : MonoBehaviour
{
    public System.Collections.Generic.List<string> StaticRoomIds = new System.Collections.Generic.List<string>();
    public static RoomIDList Instance;
    void Awake()
    {
        Instance = this;
    }
}
