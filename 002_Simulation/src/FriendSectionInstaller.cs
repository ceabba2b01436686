/*
 * Builds the friend section from an injected FriendListPresenter2, which acts as the controller,
 * and a view built from a prefab and parented under the screen's FriendMainContainer. Each
 * template marker beneath that container then gets its own installer. That installer is created
 * from the type the marker names, injected and installed on the marker's GameObject. The view is
 * handed to the controller last.
 */
using Mothership;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed class FriendSectionInstaller : ViewInstaller
{
    [Inject] internal IMonoBehaviourFactory MonoFactory { private get; set; }
    [Inject] internal IGameObjectFactory GameObjectFactory { private get; set; }
    [Inject] internal IContainer Container { private get; set; }

    public void Install(GameObject guiElement)
    {
        var controller = Container.Inject(new FriendListPresenter2()) as IFriendSectionController;
        var friendSectionView = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517036341)).GetComponent<FriendSectionViewBase>();

        var friendMainContainerTransform = guiElement.GetComponent<FriendScreen>().FriendMainContainer.transform;
        friendSectionView.transform.parent = friendMainContainerTransform;

        // Passing true includes inactive children; because the new view was parented just above,
        // templates inside it are found too.
        foreach (FriendMenuSectionTemplateMonoBehaviour setup in friendMainContainerTransform.GetComponentsInChildren<FriendMenuSectionTemplateMonoBehaviour>(true))
        {
            var guiElementGameObject = (setup as MonoBehaviour).gameObject;
            // Activator.CreateInstance needs the named type to have a public parameterless
            // constructor.
            var templateSetup = System.Activator.CreateInstance(setup.guiElementFactoryType);
            Container.Inject(templateSetup);
            (templateSetup as ViewInstaller).Install(guiElementGameObject);
        }

        controller.SetView(friendSectionView);
    }
}
