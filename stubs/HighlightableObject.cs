// Plain stand-in for the HighlightingSystem asset's HighlightableObject, written for this project:
// it keeps the colour it is given and draws nothing.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
    public Color ConstantColor { get; private set; }
    public void ConstantOn(Color color) => ConstantColor = color;
}
