// Stand-in for the outside control CustomControl.OrientAbleTextControls.OrientedTextLabel: a label
// that paints its text turned by RotationAngle. Only the members lorsaTecGraph sets are here;
// compiled as source into DallaLio.
using System.Drawing;
using System.Windows.Forms;

namespace CustomControl.OrientAbleTextControls
{
    /// <summary>
    /// Sense in which RotationAngle turns the text.
    /// </summary>
    public enum Direction
    {
        Clockwise
    }

    /// <summary>
    /// How the text is laid out: Rotate turns the whole line about the control's centre.
    /// </summary>
    public enum Orientation
    {
        Rotate
    }

    public class OrientedTextLabel : Label
    {
        private double mdblRotationAngle;
        private Direction menmTextDirection = Direction.Clockwise;
        private Orientation menmTextOrientation = Orientation.Rotate;

        public OrientedTextLabel()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Degrees, clockwise on screen: -90 makes the text read from bottom to top.
        /// </summary>
        public double RotationAngle
        {
            get { return mdblRotationAngle; }
            set
            {
                mdblRotationAngle = value;
                Invalidate();
            }
        }

        public Direction TextDirection
        {
            get { return menmTextDirection; }
            set
            {
                menmTextDirection = value;
                Invalidate();
            }
        }

        public Orientation TextOrientation
        {
            get { return menmTextOrientation; }
            set
            {
                menmTextOrientation = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is painted by Label; only the text is drawn here, turned about the
            // centre of the client area.
            if (string.IsNullOrEmpty(Text))
                return;

            Graphics g = e.Graphics;
            SizeF size = g.MeasureString(Text, Font);
            g.TranslateTransform(ClientSize.Width / 2f, ClientSize.Height / 2f);
            g.RotateTransform((float)mdblRotationAngle);
            using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                g.DrawString(Text, Font, brush, -size.Width / 2f, -size.Height / 2f);
            }
            g.ResetTransform();
        }
    }
}
