// Stands in for the MetroFramework library (MetroFramework.dll): its style and font enums. The font
// enums' values index the sizes (small, medium, tall) and weights (light, regular, bold) of MetroFonts.
namespace MetroFramework
{
    public enum MetroColorStyle
    {
        Blue,
        Teal,
        Red
    }

    public enum MetroLabelSize
    {
        Medium = 1,
        Tall = 2
    }

    public enum MetroLabelWeight
    {
        Light = 0,
        Bold = 2
    }

    public enum MetroTextBoxSize
    {
        Small = 0,
        Medium = 1
    }

    public enum MetroTextBoxWeight
    {
        Light = 0,
        Regular = 1
    }
}
