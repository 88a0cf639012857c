// Stand-in for Dark Tonic's Master Audio (DarkTonic.MasterAudio), a plain stand-in (shared/design.md,
// "Services that are not rebuilt"): src only names the namespace in using directives and calls
// nothing in it, so the namespace holds one placeholder type and no members.
namespace DarkTonic.MasterAudio
{
	/// <summary>Placeholder so `using DarkTonic.MasterAudio;` compiles.</summary>
	internal static class Placeholder
	{
	}
}
