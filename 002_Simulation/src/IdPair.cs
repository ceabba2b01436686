internal sealed class IdPair {
    readonly int id;
    readonly int kind;

    public IdPair(int id, int kind) {
        this.id = id;
        this.kind = kind;
    }

    public int GetValue() {
        return id;
    }
}
