// Stands in for the MetroFramework library (MetroFramework.dll): the style manager that a tool tip may hold.
using System.ComponentModel;

namespace MetroFramework.Components
{
    public class MetroStyleManager : Component
    {
    }
}
