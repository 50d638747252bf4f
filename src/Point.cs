/*
 * Serializable pairing of a stroke identifier with a 2D position, with constructors and a text
 * form.
 */
using UnityEngine;
[System.Serializable]
public class Point
{
    [SerializeField] public int StrokeID;

    [SerializeField] public Vector2 Position;

    public Point()
    {
        StrokeID = 0;
        Position = Vector2.zero;
    }

    public Point(int strokeID, Vector2 position)
    {
        StrokeID = strokeID;
        Position = position;
    }

    public Point(int strokeID, float x, float y)
    {
        StrokeID = strokeID;
        Position = new Vector2(x, y);
    }

    public override string ToString()
    {
        // The output is "id; (x, y)". For example, stroke 2 at (1, 3) gives "2; (1, 3)".
        return "" + StrokeID + "; (" + Position.x + ", " + Position.y + ")";
    }
}
