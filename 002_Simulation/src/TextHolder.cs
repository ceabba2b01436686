/// <summary>
/// Holds one string, set only at construction and read through GetText.
/// </summary>
internal sealed class TextHolder {
    private string text;

    public TextHolder(string reason) {
        this.SetText(reason);
    }

    public string GetText() {
        return this.text;
    }

    private void SetText(string value) {
        this.text = value;
    }
}
