// Stand-in for Rewired's ControllerMapSaveData.
using System;

namespace Rewired
{
    public class ControllerMapSaveData
    {
        public ControllerMapSaveData(Controller controller, ControllerMap map)
        {
            this.map = map;
            controllerHardwareIdentifier = controller.hardwareIdentifier;
            mapTypeString = controller.mapTypeString;
        }

        public ControllerMap map { get; private set; }

        public string controllerHardwareIdentifier { get; private set; }

        public string mapTypeString { get; private set; }

        public Type mapType
        {
            get { return map != null ? map.GetType() : typeof(ControllerMap); }
        }
    }
}
