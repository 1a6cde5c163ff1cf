/*
 * An empty component with no members beyond those MonoBehaviour gives it.
 */
using UnityEngine;

public class GoldFlyMono : MonoBehaviour
{
}
