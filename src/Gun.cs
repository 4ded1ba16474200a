/*
 * Holds one static zoom flag, shared by all scripts through the class rather than through an
 * instance.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
    public static bool Zooming;
}
