// Stand-in for FreeDraw's Drawable (the drawing canvas): src only sets the shared pen width.
namespace FreeDraw
{
    public static class Drawable
    {
        public static int Pen_Width = 3;
    }
}
