/*
 * Holds the twelve settings of one program slot; QrCodeConfigManager serialises them in its own
 * fixed order, not the declaration order below.
 */
namespace DORVINIX.SAT.FittingApps.FitAppBaseContracts
{
    public class ProgramSlotConfigDto
    {
        public bool ProgramSelectableByUser { get; set; }
        public bool CrosActive { get; set; }
        public bool ExternalAudio { get; set; }
        public bool VolumeControlAvailable { get; set; }
        public bool SoundControlAvailable { get; set; }
        public bool AudioshoeOperation { get; set; }
        public bool TelecoilOperation { get; set; }
        public bool RcuOperation { get; set; }
        public bool TinitusMasker { get; set; }
        /// <summary>
        /// Integer field, written and parsed as a decimal number rather than a "1"/"0" flag.
        /// </summary>
        public int CodingHpNames { get; set; }
        public bool BluetoothPhone { get; set; }
        public int ScShapeParameter { get; set; }
    }
}
