// Stand-in for the HSV Color Picker asset: the HSV colour value that the player's HSVUtil returns.
namespace HSVPicker
{
    public struct HsvColor
    {
        public double H;
        public double S;
        public double V;
    }
}
