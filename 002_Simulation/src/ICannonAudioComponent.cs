using UnityEngine;

internal interface ICannonAudioComponent
{
    string __n0c92dbfd5f26766bfdef0c86();
    string __n76549a00aef456e6677075f2();
    GameObject __n267788e255d0e20a4fe2b995();
}
