/*
 * Defines a value type that carries a Bitmap in a public field and exposes rectangle, width and
 * height accessors, adjustment methods taking contrast and lightness, HSV, or per-channel balance
 * arguments, and implicit conversions in both directions with Bitmap.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

namespace DevOperate;

public struct MyImage
{
    /// <summary>
    /// Because MyImage is a struct, copying it copies only this reference, so every copy refers to
    /// the same Bitmap object.
    /// </summary>
    public Bitmap Img;

    public Rectangle PicRect
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return default(Rectangle);
        }
    }

    public int Width
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
    }

    public int Height
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AdjustCL(int Contrastdegree, int Lightendegree)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MyImage(Bitmap bmp) : this()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MyImage(Bitmap bmp, Rectangle rect) : this()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AdjustHSV(int hval, float sval, float vval)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AdjustBalance(float rBalance, float gBalance, float bBalance)
    {
    }

    /// <summary>
    /// Both conversions are implicit, so a Bitmap can be passed where MyImage is expected, and the
    /// reverse, with no cast in the calling code.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator Bitmap(MyImage img)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator MyImage(Bitmap img)
    {
        return default(MyImage);
    }
}
