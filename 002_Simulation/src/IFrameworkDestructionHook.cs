/*
 * Binds three Fabric GroupComponents in one call and releases them with Unbind.
 */
using Fabric;

internal interface IFrameworkDestructionHook
{
    void Bind(GroupComponent first,
        GroupComponent second, GroupComponent third);

    void Unbind();
}
