/*
 * Requests a profile as soon as the request factory is injected and stores the answer. GetResult
 * returns null until the service answer has arrived, because the answer handler is the only code
 * that sets the stored profile.
 */
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class CharacterDataLoader : IInjectionListener
{
    IServiceRequestFactory _mRequestFactory;

    [Inject] internal IServiceRequestFactory RequestFactory
    {
        private get { return _mRequestFactory; }
        set { _mRequestFactory = value; }
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        CreateProfile();
    }

    private void CreateProfile()
    {
        var createProfileRequest = RequestFactory.Create<ARequestCreateProfile>();

        createProfileRequest.SetAnswer(new ServiceAnswer<MeshBlendData>((profile) => {
            _profile = profile;
        }));

        createProfileRequest.Execute();
    }

    MeshBlendData _profile;
    internal MeshBlendData GetResult()
    {
        return _profile;
    }
}
