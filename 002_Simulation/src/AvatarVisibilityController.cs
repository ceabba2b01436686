/*
 * Hides and shows every registered AvatarHider together with a ghost object and a helper object.
 * Both objects arrive through a listener registered on GhostCubeProvider once injection completes,
 * so until that listener fires they are null and skipped. HideAvatars records whether the ghost
 * was active so that ShowAvatars can restore it. The helper, by contrast, is always switched back
 * on. Each hider's camera is reset to its default pose both when hiding and when showing.
 */
using System.Collections.Generic;
using Mothership;
using Svelto.IoC;
using UnityEngine;

sealed class AvatarVisibilityController : IInjectionListener
{
    public AvatarVisibilityController()
    {
        SetAvatarHiders(new List<AvatarHider>());
    }

    /// <summary>
    /// Registration waits for injection because AvatarService is unset until then.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        AvatarService.AddGameObjectListener((ghostObject, helperObject) =>
        {
            m_ghostObject = ghostObject;
            m_helperObject = helperObject;
        });
    }

    [Inject]
    public GhostCubeProvider AvatarService { private get; set; }

    public List<AvatarHider> GetAvatarHiders()
    {
        return m_avatarHiders;
    }

    void SetAvatarHiders(List<AvatarHider> avatarHiders)
    {
        m_avatarHiders = avatarHiders;
    }

    public void HideAvatars()
    {
        foreach (var avatarHider in GetAvatarHiders())
        {
            avatarHider.HideAvatar();
            avatarHider.ResetCameraPositionAndRotationToDefault();
        }

        if (m_ghostObject != null)
        {
            // Two HideAvatars calls in a row record false the second time, so the following
            // ShowAvatars leaves the ghost hidden.
            m_wasGhostObjectActive = m_ghostObject.activeSelf;
            m_ghostObject.SetActive(false);
        }

        if (m_helperObject != null)
        {
            m_helperObject.SetActive(false);
        }
    }

    public void ShowAvatars()
    {
        foreach (var avatarHider in GetAvatarHiders())
        {
            avatarHider.ShowAvatar();
            avatarHider.ResetCameraPositionAndRotationToDefault();
        }

        if (m_ghostObject != null)
        {
            m_ghostObject.SetActive(m_wasGhostObjectActive);
        }

        if (m_helperObject != null)
        {
            m_helperObject.SetActive(true);
        }
    }

    GameObject m_ghostObject;

    GameObject m_helperObject;

    List<AvatarHider> m_avatarHiders;

    /// <summary>
    /// Starts true, so calling ShowAvatars before any HideAvatars activates the ghost.
    /// </summary>
    bool m_wasGhostObjectActive = true;
}
