internal interface IWeaponAudioSource
{
    string GetLaserStartAudio();
    string GetLaserLoopAudio();
    string GetLaserEndAudio();
    string GetDisruptorStartAudio();
    string GetDisruptorLoopAudio();
    string GetDisruptorEndAudio();
    string GetHitGroundAudio();
}
