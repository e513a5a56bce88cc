/*
 * Holds Inspector-filled arrays for the paintings (sprites, names, painters, years and
 * availability flags) and exposes each one through a read/write property. ParallaxBackground takes
 * Paintings.Length as the number of levels it cycles through.
 */
using UnityEngine;

public class PaintingsInfo : MonoBehaviour
{
    [SerializeField] private Sprite[] paintings;
    [SerializeField] private string[] paintingsNames;
    [SerializeField] private string[] paintingsPainters;
    [SerializeField] private string[] paintingsYears;
    [SerializeField] private bool[] paintingsAvailables;

    public Sprite[] Paintings
    {
        get { return paintings; }
        set { paintings = value; }
    }
    
    public string[] PaintingsNames
    {
        get { return paintingsNames; }
        set { paintingsNames = value; }
    }
    
    public string[] PaintingsPainters
    {
        get { return paintingsPainters; }
        set { paintingsPainters = value; }
    }
    
    public string[] PaintingsYears
    {
        get { return paintingsYears; }
        set { paintingsYears = value; }
    }

    public bool[] PaintingsAvailables
    {
        get { return paintingsAvailables; }
        set { paintingsAvailables = value; }
    }
}
