using UnityEngine;

public class GlodFlyMono : MonoBehaviour
{
}
