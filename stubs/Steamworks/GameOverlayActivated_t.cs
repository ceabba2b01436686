// Stand-in for Steamworks' GameOverlayActivated_t.
namespace Steamworks
{
    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }
}
