// Stand-in for the third-party outline effect that Loot.cs colours: it keeps the colour and draws nothing.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public Color OutlineColor;
}
