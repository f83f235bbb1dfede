/*
 * On awake, sets the default button click sound from the constant table, empty if absent, then
 * loads shared resources synchronously.
 */
namespace SydaTia.Game
{
    using Ixberex;

    public class CommonResModule : AbstractModule {
        protected override void OnComAwake() {
            HolderCommondAudio();
            TSingleton<ResHolder>.S.loader.LoadSync();
        }
        private void HolderCommondAudio() {
            SoundButton.defaultClickSound = TDConstTable.QueryString<ConstType>(ConstType.SOUND_BUTTONCLICK, string.Empty);
        }
    }
}
