/*
 * Two static audio IDs, zero until some other code assigns them.
 */
namespace SydaTia.Game
{

	public class AudioUnitID
	{
		public static int MUSIC_BGID;
		public static int MUSIC_MONSTERBATTLE;
	}
}
