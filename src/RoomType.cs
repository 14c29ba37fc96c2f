/*
 * Lists four room kinds as named enum constants.
 */
using UnityEngine;

public enum RoomType
{
	ChildRoom,
    Bathroom,
	ParentsRoom,
	Corridor
}
