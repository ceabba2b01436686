using System.Collections;

internal interface SessionTaskRunner
{
	IEnumerator PrepareSession(SessionDataBundle bundle);

	IEnumerator feo(SessionDataBundle bundle)
	{
		return PrepareSession(bundle);
	}
}
