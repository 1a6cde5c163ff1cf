// Stand-in for NGUI's UILabel, which can't be had outside Unity: the text and the width in pixels
// that the game's scripts read and set.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public int width;
}
