/*
 * Names the two characters that the Interact methods branch on.
 */
using UnityEngine;
 
public enum Characters
{
    Timmy,
    Teddy
}
