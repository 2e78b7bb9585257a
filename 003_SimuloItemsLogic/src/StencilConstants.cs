/*
 * Holds the component paths of the stencil XAML files in the Simulo.Items assembly; each item's
 * OnInitialize assigns one of them to xFile to choose its stencil file.
 */
namespace Simulo.Items.Logic
{
	public static class StencilConstants
	{
		public static string Gates = "/Simulo.Items;component/Stencils/Gates.xaml";
		public static string Display = "/Simulo.Items;component/Stencils/Display.xaml";
		public static string Switches = "/Simulo.Items;component/Stencils/Switches.xaml";
		public static string FlipFlops = "/Simulo.Items;component/Stencils/FlipFlops.xaml";
		public static string ALU = "/Simulo.Items;component/Stencils/ALU.xaml";
		public static string Misc = "/Simulo.Items;component/Stencils/Misc.xaml";
	}
}
