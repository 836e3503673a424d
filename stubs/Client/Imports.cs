// Stand-ins for namespaces the game's scripts import but use nothing from (MiniJSON, Prime31's
// P31RestKit, App42PHPHelper): one marker type each, so the using lines compile.
namespace MiniJSON
{
	public static class MiniJSONMarker { }
}

namespace P31RestKit
{
	public static class P31RestKitMarker { }
}

namespace App42PHPHelper
{
	public static class App42PHPHelperMarker { }
}
