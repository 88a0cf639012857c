// Stand-in for the Google Play Games plugin's namespaces (GooglePlayGames.OurUtils and
// GooglePlayGames.BasicApi.Multiplayer) that the plugin files kept in src/GooglePlayGames name,
// a plain stand-in for a service that is not rebuilt (shared/design.md, "Services that are not
// rebuilt"): only the types those files reference, empty. Nothing here is called.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>A multiplayer invitation; the game receives none.</summary>
	public class Invitation
	{
	}
}

namespace GooglePlayGames.OurUtils
{
	/// <summary>Placeholder so src/GooglePlayGames/Reporter.cs's using directive compiles.</summary>
	internal static class Placeholder
	{
	}
}
