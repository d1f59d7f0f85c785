using System;
using System.Windows.Forms;
using System.Drawing;

namespace collage
{
    /// <summary>
    /// Delegate type for external decoration computation
    /// </summary>
    /// <param name="g">Graphics</param>
    /// <param name="picture">Picture</param>
    /// <param name="r">Rectangle</param>
    public delegate void DecorationRendering(Graphics g, Picture picture, Rectangle r);
    /// <summary>
    /// Delegate type for external picture preprocessing computation
    /// </summary>
    /// <param name="picture">Picture</param>
    /// <param name="buffer">Image</param>
    public delegate void PictureProcessing (Picture picture, Image buffer);

}
