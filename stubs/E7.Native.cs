// Stand-in for the E7.Native audio plug-in: CamRecord only imports its namespace.
namespace E7.Native
{
	public class NativeAudio
	{
	}
}
