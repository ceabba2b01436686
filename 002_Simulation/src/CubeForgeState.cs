internal enum CubeForgeState
{
	Available,
	Outdated
}
