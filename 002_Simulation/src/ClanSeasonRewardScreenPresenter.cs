/*
 * Binds the clan season reward screen's view objects to GUI elements built by the factory.
 * BindView creates a confirm button with no data source, then an image and six text labels that
 * all read from the same ClanSeasonDataProvider. BindTextLabel carries out the shared label steps
 * and sets a data index that selects which provider value each label shows. ComponentFactory must
 * be injected before BindView runs.
 */
using Mothership;
using Robocraft.GUI;
using Svelto.IoC;
using UnityEngine;

internal sealed class ClanSeasonRewardScreenPresenter
{
    [Inject]
    internal GuiComponentFactory ComponentFactory
    {
        get
        {
            return componentFactory;
        }

        private set
        {
            componentFactory = value;
        }
    }

    [Inject]
    internal IContainer Container
    {
        private get
        {
            return container;
        }

        set
        {
            container = value;
        }
    }

    public void BindView(ClanSeasonRewardScreenView view, ClanSeasonDataProvider dataProvider)
    {
        ViewReferences viewReferences = ComponentFactory.CreateElement(GUIComponentType.Button, null, view.confirmButton, false);
        viewReferences.EntityView.RenameGUIElement(ClanSeasonRewardScreenComponentNames.CONFIRM_BUTTON_NAME);
        viewReferences.EntityView.ApplyModifications();
        // The avatar image, like the labels, is given dataProvider, while the confirm button above
        // gets null.
        viewReferences = ComponentFactory.CreateElement(GUIComponentType.Image, dataProvider, view.clanAvatar, false);
        viewReferences.EntityView.RenameGUIElement(ClanSeasonRewardScreenComponentNames.CLAN_AVATAR_NAME);
        viewReferences.EntityView.ApplyModifications();
        ((aqu)viewReferences.EntityView).pwr(2);
        // Each label gets a distinct data index (0, 3, 4, 5, 6, 1). The calls need not follow
        // index order, because the index, not the call order, selects the value.
        BindTextLabel(view.clanSeasonLabel, dataProvider, 0, ClanSeasonRewardScreenComponentNames.CLAN_SEASON_LABEL_NAME);
        BindTextLabel(view.robitsLabel, dataProvider, 3, ClanSeasonRewardScreenComponentNames.ROBITS_REWARD_LABEL_NAME);
        BindTextLabel(view.personalSeasonExperienceLabel, dataProvider, 4, ClanSeasonRewardScreenComponentNames.PERSONAL_SEASON_EXPERIENCE_LABEL);
        BindTextLabel(view.averageSeasonExperienceLabel, dataProvider, 5, ClanSeasonRewardScreenComponentNames.AVERAGE_SEASON_EXPERIENCE_LABEL);
        BindTextLabel(view.totalSeasonExperienceLabel, dataProvider, 6, ClanSeasonRewardScreenComponentNames.TOTAL_SEASON_EXPERIENCE_LABEL);
        BindTextLabel(view.clanNameLabel, dataProvider, 1, ClanSeasonRewardScreenComponentNames.CLAN_NAME_LABEL_NAME);
    }

    /// <summary>
    /// Creates, renames and applies a text label, then sets its data index. The cast requires the
    /// factory to return a GenericTextLabelComponent for TextLabel elements; otherwise it throws
    /// InvalidCastException.
    /// </summary>
    private void BindTextLabel(GameObject labelObject, ClanSeasonDataProvider dataProvider, int dataIndex, string componentName)
    {
        ViewReferences viewReferences = ComponentFactory.CreateElement(GUIComponentType.TextLabel, dataProvider, labelObject, false);
        viewReferences.EntityView.RenameGUIElement(componentName);
        viewReferences.EntityView.ApplyModifications();
        ((GenericTextLabelComponent)viewReferences.EntityView).SetDataIndex(dataIndex);
    }

    private GuiComponentFactory componentFactory;

    private Svelto.IoC.IContainer container;
}
