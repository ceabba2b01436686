/// <summary>
/// Holds two textures with their name-to-rect maps and forwards all four to the injected
/// LobbyViewBase's SetAtlasData when executed. Configure returns the command itself, so it can be
/// chained straight into Execute.
/// </summary>
internal sealed class TextureAtlasCommand : Svelto.Command.ICommand
{
    public TextureAtlasCommand()
    {
    }

    /// <summary>
    /// Set through IoC injection, and the private getter means only this command reads it.
    /// </summary>
    [Svelto.IoC.Inject]
    internal LobbyViewBase AtlasBuilder {
        private get { return atlasBuilder; }
        set { atlasBuilder = value; }
    }

    public Svelto.Command.ICommand Configure(UnityEngine.Texture2D firstTexture, System.Collections.Generic.IDictionary<string, UnityEngine.Rect> firstRects, UnityEngine.Texture2D secondTexture, System.Collections.Generic.IDictionary<string, UnityEngine.Rect> secondRects)
    {
        this.firstTexture = firstTexture;
        this.firstRects = firstRects;
        this.secondTexture = secondTexture;
        this.secondRects = secondRects;

        return this;
    }

    public void Execute()
    {
        // AtlasBuilder must be injected, and Configure should run first, or the fields passed here
        // are null.
        AtlasBuilder.SetAtlasData(firstTexture, firstRects, secondTexture, secondRects);
    }

    UnityEngine.Texture2D firstTexture;
    System.Collections.Generic.IDictionary<string, UnityEngine.Rect> firstRects;
    UnityEngine.Texture2D secondTexture;
    System.Collections.Generic.IDictionary<string, UnityEngine.Rect> secondRects;

    LobbyViewBase atlasBuilder;
}
