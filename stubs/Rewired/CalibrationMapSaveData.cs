// Stand-in for Rewired's CalibrationMapSaveData.
namespace Rewired
{
    public class CalibrationMapSaveData
    {
        public CalibrationMapSaveData(ControllerType controllerType, string hardwareIdentifier)
        {
            this.controllerType = controllerType;
            this.hardwareIdentifier = hardwareIdentifier;
        }

        public ControllerType controllerType { get; private set; }

        public string hardwareIdentifier { get; private set; }
    }
}
