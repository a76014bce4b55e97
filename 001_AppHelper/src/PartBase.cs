/*
 * Holds position, size and a background bitmap for a drawable element. The Rectangle property
 * combines X, Y, Width and Height into one value. DrawSelf has an empty body, so nothing is drawn
 * through it.
 */
using System;

using System.Drawing;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    public class PartBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawSelf(Graphics g, System.Drawing.Imaging.ImageAttributes attribute)
        {
        }

        /// <summary>
        /// All four geometry fields start at 0, so a new instance reports an empty rectangle at the
        /// origin.
        /// </summary>
        private int _x = default(Int32);
        private int _y = default(Int32);
        private int _width = default(Int32);
        private int _height = default(Int32);

        /// <summary>
        /// The bitmap is only stored and returned here, and it is never disposed by this class.
        /// </summary>
        private Bitmap _backgroundBitmap;
        public int X
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._x;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._x = value;
            }
        }
        public int Y
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._y;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._y = value;
            }
        }
        public int Width
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._width;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._width = value;
            }
        }
        public int Height
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._height;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._height = value;
            }
        }
        public Bitmap BackgroundBitmap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._backgroundBitmap;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._backgroundBitmap = value;
            }
        }
        /// <summary>
        /// Built fresh on every read from the current properties, so changing X or Width is
        /// reflected at once and there is no cached copy to update.
        /// </summary>
        public Rectangle Rectangle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Rectangle(X, Y, Width, Height);
            }
        }
    }
}
