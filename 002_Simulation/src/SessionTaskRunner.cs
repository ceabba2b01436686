using System.Collections;

internal interface SessionTaskRunner
{
	IEnumerator PrepareSession(SessionDataBundle bundle);
}
