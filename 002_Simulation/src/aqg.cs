internal interface aqg
{
	bool psb();
}
