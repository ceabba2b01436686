/*
 * Get and set access to a NanoBeamGfxController reference.
 */
using Simulation.Hardware.Weapons.Nano;

internal interface INanoBeamHolder
{
    NanoBeamGfxController GetGfxController();
    void SetGfxController(NanoBeamGfxController controller);
}
