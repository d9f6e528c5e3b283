/*
 * Plain record of a format group's name, icon and description, plus an untyped tag for callers.
 */
namespace adapter.Media
{
	internal class FormatGroup
	{

		internal FormatGroup(string sName, string sIcon, string sDesc)
		{
			name = sName;
			icon = sIcon;
			desc = sDesc;
		}

		internal object tag = null;

		internal string name = "";
		internal string icon = "";
		internal string desc = "";
	}
}
