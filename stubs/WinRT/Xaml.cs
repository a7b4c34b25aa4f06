// Stand-in for the phone OS: the two XAML value types that shared data classes hold. No UI runs here.
namespace Windows.UI.Xaml
{
    public enum Visibility { Visible = 0, Collapsed = 1 }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }
}
